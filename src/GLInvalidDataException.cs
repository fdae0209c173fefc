using System;

/// <summary>
/// Thrown when text data does not hold what it should, such as an item that is not a number.
/// </summary>
public class GLInvalidDataException : Exception
{
	public GLInvalidDataException()
	{
	}
}
