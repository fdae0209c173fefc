/*
 * Named mouse button indices, matching Unity's 0, 1, 2 mouse button numbering.
 */
using UnityEngine;

public static class GLInput
{
	public const int		kMouseButton_Left	= 0;
	public const int		kMouseButton_Right	= 1;
	public const int		kMouseButton_Middle	= 2;
}
