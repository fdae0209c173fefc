/*
 * Integer result codes shared across the program, with zero meaning OK.
 */
using UnityEngine;
using LitJson;

public static class DGERROR
{
	public const int OK				= 0;
	public const int ERROR			= 1;
	public const int LOGIN_DUPLICATE= 100;
}
