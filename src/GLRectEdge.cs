/// <summary>
/// Distances from the four edges of a rect, such as a padding or a sliced sprite's border.
/// </summary>
public struct GLRectEdge
{
	public float left;
	public float top;
	public float right;
	public float bottom;

	public static GLRectEdge zero
	{
		get { return new GLRectEdge(); }
	}

	public static bool operator ==(GLRectEdge a, GLRectEdge b)
	{
		return a.left == b.left && a.top == b.top && a.right == b.right && a.bottom == b.bottom;
	}

	public static bool operator !=(GLRectEdge a, GLRectEdge b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is GLRectEdge && this == (GLRectEdge)obj;
	}

	public override int GetHashCode()
	{
		return left.GetHashCode() ^ top.GetHashCode() ^ right.GetHashCode() ^ bottom.GetHashCode();
	}
}
