/*
 * The pure string and rect helpers are called directly. The sprite tests load the SCBaner
 * collection through the Resources stub, build GL UI nodes, and call EngineHost.Frame so pending
 * changes reach the tk2d components. They then check those components, their materials or lines of
 * EngineHost.DescribeScreen. Those tests reset the host before and after because loaded resources
 * and scene objects persist between tests.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The GL library's calls that no screen uses, as their callers would use them.
public class GLLibraryTests
{
	/// <summary>
	/// The invariant culture makes "1.5" parse the same whatever the machine's locale.
	/// </summary>
	static readonly CultureInfo s_invariant = CultureInfo.InvariantCulture;

	[Fact]
	public void StringsParseIntoNumbersRectsAndVectors()
	{
		Assert.Equal(new byte[] { 1, 2, 255 }, GLStringUtil.ParseBytes("1,2,255", ','));
		Assert.Equal(new[] { -3, 4 }, GLStringUtil.ParseInts("-3;4", ';'));
		Assert.Equal(new[] { 1.5f, -2f }, GLStringUtil.ParseFloats("1.5|-2", '|', NumberStyles.Float, s_invariant));
		Rect tRect = GLStringUtil.ParseRect("10,20,30,40", ',', NumberStyles.Float, s_invariant);
		Assert.Equal(new Rect(10, 20, 30, 40), tRect);
		Assert.Equal(new Vector2(1, 2), GLStringUtil.ParseVector2("1,2", ',', NumberStyles.Float, s_invariant));
		Vector3 tVector3 = GLStringUtil.ParseVector3("1,2,3", ',', NumberStyles.Float, s_invariant);
		Assert.Equal(new[] { 1f, 2f, 3f }, new[] { tVector3.x, tVector3.y, tVector3.z });
		Vector4 tVector4 = GLStringUtil.ParseVector4("1,2,3,4", ',', NumberStyles.Float, s_invariant);
		Assert.Equal(new[] { 1f, 2f, 3f, 4f }, new[] { tVector4.x, tVector4.y, tVector4.z, tVector4.w });
		Assert.Null(GLStringUtil.EmptyToNull(string.Empty));
		Assert.Equal(string.Empty, GLStringUtil.NullToEmpty(null));
	}

	[Fact]
	public void BadItemsThrow()
	{
		// A wrong item count throws GLInvalidDataException. Bad items surface the framework's
		// parse exceptions: an empty item gives FormatException, 256 overflows a byte, and null
		// input gives ArgumentNullException.
		Assert.Throws<GLInvalidDataException>(() => GLStringUtil.ParseRect("1,2,3", ','));
		Assert.Throws<GLInvalidDataException>(() => GLStringUtil.ParseVector2("1", ','));
		Assert.Throws<GLInvalidDataException>(() => GLStringUtil.ParseVector3("1,2,3,4", ','));
		Assert.Throws<GLInvalidDataException>(() => GLStringUtil.ParseVector4("1,2,3", ','));
		Assert.Throws<FormatException>(() => GLStringUtil.ParseInts("1,,2", ','));
		Assert.Throws<OverflowException>(() => GLStringUtil.ParseBytes("256", ','));
		Assert.Throws<ArgumentNullException>(() => GLStringUtil.ParseFloats(null, ','));
	}

	[Fact]
	public void RectsIntersectUniteAndMapToClipSpace()
	{
		// x and y spans [0,10] and [5,15] overlap in [5,10], giving Rect(5,5,5,5). Disjoint rects
		// give a non-positive size, and rects that only share the edge x=10 do not intersect.
		Assert.Equal(new Rect(5, 5, 5, 5), GLRectUtil.Intersect(new Rect(0, 0, 10, 10), new Rect(5, 5, 10, 10)));
		Assert.False(GLRectUtil.IsPositiveSize(GLRectUtil.Intersect(new Rect(0, 0, 1, 1), new Rect(2, 2, 1, 1))));
		Assert.True(GLRectUtil.IsIntersectsWith(new Rect(0, 0, 10, 10), new Rect(9, 9, 5, 5)));
		Assert.False(GLRectUtil.IsIntersectsWith(new Rect(0, 0, 10, 10), new Rect(10, 0, 5, 5)));
		Assert.Equal(new Rect(0, 0, 3, 3), GLRectUtil.Union(new Rect(0, 0, 1, 1), new Rect(2, 2, 1, 1)));

		// The rect maps to the -1..1 range: scale 2/100=0.02 and 2/50=0.04, offset -1, so x=0 maps
		// to -1 and x=100 to 0.02·100−1=1. A zero-width rect gets zero scale and offset 10, so
		// every point lands at 10, outside that range.
		Vector4 tST = GLUtil.MakeMainTexSTForClip(new Rect(0, 0, 100, 50));
		Assert.Equal(new[] { 0.02f, 0.04f, -1f, -1f }, new[] { tST.x, tST.y, tST.z, tST.w });
		tST = GLUtil.MakeMainTexSTForClip(new Rect(5, 5, 0, 10));
		Assert.Equal(new[] { 0f, 0f, 10f, 10f }, new[] { tST.x, tST.y, tST.z, tST.w });
	}

	[Fact]
	public void AnimationsOwnTheirFramesCloneAndReverse()
	{
		EngineHost.Reset();
		tk2dSpriteCollectionData scd = Resources.Load<tk2dSpriteCollectionData>("SpriteCollectionPrefabs/SCBaner");
		GLSpriteFrame[] frames = Enumerable.Range(1, 3).Select(n => new GLSpriteFrame(scd, "sprit_continue_motion_" + n)).ToArray();
		// 8 is the fps and 0 the loopCount, which the clone later reports back.
		GLSpriteAnimation animation = GLSpriteAnimation.Create(frames, 8f, 0);
		Assert.Equal(3, animation.frameCount);
		Assert.Equal(2, animation.FrameAt(2).frameIndex);
		Assert.Same(animation, animation.FrameAt(0).animation);
		Assert.Throws<ArgumentNullException>(() => animation.AddFrame((GLSpriteAnimationFrame)null));
		// A frame already owned by another animation cannot be added, and negative fps or
		// loopCount are rejected.
		Assert.Throws<ArgumentException>(() => new GLSpriteAnimation().AddFrame(animation.FrameAt(0)));
		Assert.Throws<ArgumentOutOfRangeException>(() => animation.fps = -1f);
		Assert.Throws<ArgumentOutOfRangeException>(() => animation.loopCount = -1);

		// The clone gets new frame objects that point at the same sprite frames.
		GLSpriteAnimation clone = animation.Clone();
		Assert.NotSame(animation.FrameAt(1), clone.FrameAt(1));
		Assert.Same(frames[1], clone.FrameAt(1).spriteFrame);
		Assert.Equal(new[] { 8f, 0f }, new[] { clone.fps, clone.loopCount });

		// reverse builds a new animation with frames in opposite order and indexes them again from
		// 0; the original keeps its order.
		GLSpriteAnimation reverse = animation.reverse;
		Assert.Equal(new[] { "sprit_continue_motion_3", "sprit_continue_motion_2", "sprit_continue_motion_1" },
		             Enumerable.Range(0, 3).Select(i => reverse.FrameAt(i).spriteFrame.spriteName));
		Assert.Equal(0, reverse.FrameAt(0).frameIndex);
		Assert.Equal("sprit_continue_motion_1", animation.FrameAt(0).spriteFrame.spriteName);
	}

	[Fact]
	public void ASlicedSpriteStretchesToItsContentSizeWithItsBorder()
	{
		EngineHost.Reset();
		tk2dSpriteCollectionData scd = Resources.Load<tk2dSpriteCollectionData>("SpriteCollectionPrefabs/SCBaner");
		GLUISlicedSprite sliced = GLUISlicedSprite.Create(scd, "board_common_paper_s");
		// A border edge above 1 is stored as 1, so bottom 1.5 reads back as 1.
		sliced.border = new GLRectEdge { left = 0.1f, right = 0.2f, top = 0.3f, bottom = 1.5f };
		sliced.SetContentSize(400, 200);
		sliced.SetPosition(100, 50);
		// Size, position and border reach the tk2dSlicedSprite only after a frame.
		EngineHost.Frame();
		tk2dSlicedSprite sprite = sliced.GetComponent<tk2dSlicedSprite>();
		Assert.Equal(new Vector2(400, 200), sprite.dimensions);
		Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 1f }, new[] { sprite.borderLeft, sprite.borderRight, sprite.borderTop, sprite.borderBottom });
		// The stub's sliced bounds span the dimensions from the origin, so the centre is
		// 100+400/2=300 and 50+200/2=150. After resizing to 600×100 it is 100+300=400 and
		// 50+50=100.
		Assert.Contains("sprite SCBaner/board_common_paper_s 300 150", EngineHost.DescribeScreen());

		sliced.SetContentSize(600, 100);
		sliced.borderLeft = 0.25f;
		EngineHost.Frame();
		Assert.Equal(new Vector2(600, 100), sprite.dimensions);
		Assert.Equal(0.25f, sprite.borderLeft);
		Assert.Contains("sprite SCBaner/board_common_paper_s 400 100", EngineHost.DescribeScreen());
		EngineHost.Reset();
	}

	[Fact]
	public void SpritesInAClippedLayerDrawWithAClipMaterialForItsRect()
	{
		EngineHost.Reset();
		tk2dSpriteCollectionData scd = Resources.Load<tk2dSpriteCollectionData>("SpriteCollectionPrefabs/SCBaner");
		// Once clipped, a 500×300 layer at (100,100) gives its children the hard-clip shader. The
		// scale is 2/500=1/250 and 2/300=1/150. The offsets are −(2·100/500)−1=−350/250 and
		// −(2·100/300)−1=−250/150.
		GLUILayer layer = GLUILayer.Create(new Vector2(500, 300));
		layer.SetPosition(100, 100);
		layer.clipped = true;
		GLUISprite sprite = GLUISprite.Create(scd, "board_common_paper_s");
		GLUISlicedSprite sliced = GLUISlicedSprite.Create(scd, "board_common_paper_m");
		layer.AddChild(sprite);
		layer.AddChild(sliced);
		EngineHost.Frame();

		foreach (GLUINode node in new GLUINode[] { sprite, sliced })
		{
			Material material = node.GetComponent<Renderer>().sharedMaterial;
			Assert.Equal(GLShaderUtil.kShader_GL_UnlitTransparentColorHardClip, material.shader.name);
			Assert.Equal(new Vector2(1f / 250f, 1f / 150f), material.mainTextureScale);
			Assert.Equal(new Vector2(-350f / 250f, -250f / 150f), material.mainTextureOffset);
		}

		// Moving the layer to the origin makes the offset −1,−1, as with MakeMainTexSTForClip at
		// (0,0).
		layer.SetPosition(0, 0);
		EngineHost.Frame();
		Assert.Equal(new Vector2(-1f, -1f), sprite.GetComponent<Renderer>().sharedMaterial.mainTextureOffset);

		// Unclipping hands each node back its sprite frame's own material instance, not a copy.
		layer.clipped = false;
		EngineHost.Frame();
		Assert.Same(sprite.spriteFrame.material, sprite.GetComponent<Renderer>().sharedMaterial);
		Assert.Same(sliced.spriteFrame.material, sliced.GetComponent<Renderer>().sharedMaterial);
		EngineHost.Reset();
	}
}
