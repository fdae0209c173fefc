/// <summary>
/// One item of a GLUIListView.
/// </summary>
public class GLUIListViewItem : GLUILayer
{
}
