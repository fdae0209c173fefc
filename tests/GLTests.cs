/*
 * Drives a real button and popup through queued touches and frames to check pressing, dragging out
 * and back, clicking only on release inside, disabled and hidden buttons, and a popup that blocks
 * touches. Each test gets a fresh engine and a 310 by 130 button at (100, 100), and Dispose fails
 * the test if the engine recorded any exception.
 */
using System;
using UnityEngine;
using Xunit;

// The GL library's rules that every screen rests on, through real touches.
public class GLTests : IDisposable
{
	readonly GLApplication m_app;
	readonly tk2dSpriteCollectionData m_scd;
	readonly GLUIButton m_button;
	/// <summary>
	/// Incremented by the button's Clicked handler, so the tests count clicks here.
	/// </summary>
	int m_nClicks;

	public GLTests()
	{
		EngineHost.Reset();
		m_app = new GameObject("App").AddComponent<GLApplication>();
		m_app.scene = MainScene.Create();
		m_scd = Resources.Load<tk2dSpriteCollectionData>("SpriteCollectionPrefabs/SCCommon");
		m_button = GLUIButton.Create();
		m_button.SetRegularSpriteFrame(GLUIButton.kState_Normal, m_scd, "button_common_green_normal");
		m_button.SetRegularSpriteFrame(GLUIButton.kState_Pressed, m_scd, "button_common_green_press");
		m_button.SetRegularSpriteFrame(GLUIButton.kState_Disabled, m_scd, "button_common_green_disable");
		m_button.SetPosition(100, 100);
		m_button.Clicked += (sender, e) => m_nClicks++;
		m_app.scene.AddCommon(m_button);
	}

	public void Dispose()
	{
		Assert.Empty(EngineHost.exceptions);
		EngineHost.Reset();
	}

	/// <summary>
	/// Queues one phase for finger 0 and runs a frame, so the button has handled it before the next
	/// assertion.
	/// </summary>
	void Touch(TouchPhase ePhase, float x, float y)
	{
		EngineHost.QueueTouch(new Touch { fingerId = 0, phase = ePhase, position = new Vector2(x, y) });
		EngineHost.Frame();
	}

	string Sprite()
	{
		// The first drawn sprite from this collection, or null when none is on screen.
		return EngineHost.DescribeScreen().Find(l => l.StartsWith("sprite SCCommon/"));
	}

	[Fact]
	public void AButtonPressesFollowsADragAndClicksOnlyWhenReleasedInside()
	{
		// The button spans x 100 to 410 and y 100 to 230, and the sprite line reports its centre:
		// 100 + 310/2 = 255 and 100 + 130/2 = 165.
		Assert.Equal(new Vector2(310, 130), m_button.contentSize);
		Touch(TouchPhase.Began, 200, 150);
		Assert.Equal(GLUIButton.kState_Pressed, m_button.state);
		Assert.Equal("sprite SCCommon/button_common_green_press 255 165", Sprite());
		Touch(TouchPhase.Moved, 600, 600);
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);
		Touch(TouchPhase.Moved, 400, 220);
		Assert.Equal(GLUIButton.kState_Pressed, m_button.state);
		Touch(TouchPhase.Ended, 400, 220);
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);
		Assert.Equal(1, m_nClicks);

		Touch(TouchPhase.Began, 200, 150);
		// x 420 is past the right edge at 410, so the press ends without a click.
		Touch(TouchPhase.Ended, 420, 150);
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);
		Assert.Equal(1, m_nClicks);

		// x 90 is left of the edge at 100, so the touch does not press.
		Touch(TouchPhase.Began, 90, 150);
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);
	}

	[Fact]
	public void ADisabledButtonShowsItAndTakesNoTouch()
	{
		m_button.touchEnabled = false;
		EngineHost.Frame();
		Assert.Equal(GLUIButton.kState_Disabled, m_button.state);
		Assert.Equal("sprite SCCommon/button_common_green_disable 255 165", Sprite());
		Touch(TouchPhase.Began, 200, 150);
		Touch(TouchPhase.Ended, 200, 150);
		Assert.Equal(0, m_nClicks);

		m_button.touchEnabled = true;
		// Re-enabling restores the normal state at once, without a frame.
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);
		m_button.visible = false;
		Touch(TouchPhase.Began, 200, 150);
		Touch(TouchPhase.Ended, 200, 150);
		Assert.Equal(0, m_nClicks);
	}

	[Fact]
	public void AnOpenPopupTakesTheTouchesUnderItUntilItCloses()
	{
		GLUIPopup popup = GLUtil.CreateComponent<GLUIPopup>();
		popup.SetContentSize(100, 100);
		popup.SetPosition(1500, 800);
		int nClosed = 0;
		popup.Closed += (sender, e) => nClosed++;
		popup.Open();
		Assert.Same(m_app.scene.popupLayer, popup.parent);

		// The popup sits at (1500, 800), far from the button, yet this touch neither presses nor
		// clicks it.
		Touch(TouchPhase.Began, 200, 150);
		Touch(TouchPhase.Ended, 200, 150);
		Assert.Equal(0, m_nClicks);
		Assert.Equal(GLUIButton.kState_Normal, m_button.state);

		popup.Close(3);
		Assert.Equal(1, nClosed);
		Assert.Equal(3, popup.result);
		EngineHost.Frame();
		// A destroyed Unity object compares equal to null, so the popup is gone after one frame.
		Assert.True(popup == null);
		Touch(TouchPhase.Began, 200, 150);
		Touch(TouchPhase.Ended, 200, 150);
		Assert.Equal(1, m_nClicks);
	}
}
