/*
 * Contract a list view queries for its item count, item size and new item instances.
 */
using UnityEngine;

public interface IGLUIListViewDataSource
{
	GLUIListViewItem	CreateListViewItem(GLUIListView listView);
	int					ListViewItemCount(GLUIListView listView);
	Vector2				ListViewItemSize(GLUIListView listView);
}
