/// <summary>
/// A scrolling list of items that a data source provides.
/// </summary>
public class GLUIListView : GLUILayer
{
}
