// Stand-in for 2D Toolkit: sprite collections (sprite names and sizes) and the sprites that show
// them. A sprite's mesh is only its bounds: the definition's size around its centre (mirrored
// by a flip); a sliced sprite spans its dimensions from the origin.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	// [0] is the centre, [1] the size.
	public Vector3[] boundsData;
	public Material materialInst;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	Dictionary<string, int> m_spriteIds;

	// The instance to draw with: its definitions share the collection's material.
	public tk2dSpriteCollectionData inst
	{
		get
		{
			if (m_spriteIds == null)
			{
				m_spriteIds = new Dictionary<string, int>();
				Material material = new Material(Shader.Find("tk2d/BlendVertexColor")) { name = name };
				for (int i = 0; i < spriteDefinitions.Length; i++)
				{
					m_spriteIds[spriteDefinitions[i].name] = i;
					if (spriteDefinitions[i].materialInst == null) spriteDefinitions[i].materialInst = material;
				}
			}
			return this;
		}
	}

	public int GetSpriteIdByName(string name, int defaultValue)
	{
		int id;
		return inst.m_spriteIds.TryGetValue(name, out id) ? id : defaultValue;
	}
}

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	protected tk2dSpriteCollectionData collection;
	protected int _spriteId = -1;
	Color m_color = Color.white;
	bool m_bFlipX, m_bFlipY;

	public Color color { get { return m_color; } set { m_color = value; } }
	public bool FlipX { get { return m_bFlipX; } set { m_bFlipX = value; Build(); } }
	public bool FlipY { get { return m_bFlipY; } set { m_bFlipY = value; Build(); } }
	public tk2dSpriteCollectionData Collection { get { return collection; } }
	public int spriteId { get { return _spriteId; } }

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection == null || _spriteId < 0 ? null : collection.inst.spriteDefinitions[_spriteId]; }
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int spriteId)
	{
		Material previous = CurrentSprite == null ? null : CurrentSprite.materialInst;
		collection = newCollection;
		_spriteId = spriteId;
		Build();
		if (CurrentSprite.materialInst != previous) UpdateMaterial();
	}

	public Bounds GetBounds() { return GetComponent<MeshFilter>().sharedMesh.bounds; }

	protected virtual void UpdateMaterial() { GetComponent<Renderer>().sharedMaterial = CurrentSprite.materialInst; }

	protected virtual Bounds LocalBounds()
	{
		Vector3 center = CurrentSprite.boundsData[0];
		return new Bounds(new Vector3(m_bFlipX ? -center.x : center.x, m_bFlipY ? -center.y : center.y, 0), CurrentSprite.boundsData[1]);
	}

	protected void Build()
	{
		if (CurrentSprite == null) return;
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter.sharedMesh == null) filter.sharedMesh = new Mesh();
		filter.sharedMesh.bounds = LocalBounds();
	}
}

public class tk2dSprite : tk2dBaseSprite {}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	Vector2 m_dimensions = new Vector2(50, 50);

	public float borderLeft;
	public float borderRight;
	public float borderTop;
	public float borderBottom;

	public Vector2 dimensions { get { return m_dimensions; } set { m_dimensions = value; Build(); } }

	/// <summary>
	/// Only stores the four values and does not rebuild, unlike 2D Toolkit, whose SetBorder
	/// rebuilds the mesh when a border changes; here the bounds never depend on the borders anyway.
	/// </summary>
	public void SetBorder(float left, float bottom, float right, float top)
	{
		borderLeft = left;
		borderBottom = bottom;
		borderRight = right;
		borderTop = top;
	}

	protected override Bounds LocalBounds()
	{
		Vector3 size = new Vector3(m_dimensions.x, m_dimensions.y, 0);
		return new Bounds(new Vector3(FlipX ? -size.x / 2 : size.x / 2, FlipY ? -size.y / 2 : size.y / 2, 0), size);
	}
}
