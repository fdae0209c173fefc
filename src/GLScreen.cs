using UnityEngine;

/// <summary>
/// Every screen is laid out on one virtual screen of 1920x1080, whatever the device's size.
/// </summary>
public static class GLScreen
{
	public static Vector2 virtualSize
	{
		get { return new Vector2(1920f, 1080f); }
	}

	public static Vector2 PhysicalToVirtual(Vector2 physical)
	{
		return new Vector2(physical.x * virtualSize.x / Screen.width, physical.y * virtualSize.y / Screen.height);
	}
}
