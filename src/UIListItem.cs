/*
 * Doubly linked nodes for scroll list entries. SetIndex stores a new index, and only when the
 * index changes and a target exists, it points the target's cUIScrollListBase back at this item.
 */
using UnityEngine;

public class ListItemBase
{
	public ListItemBase Prev;
	public ListItemBase Next;

	public	ListItemBase()
	{
		Prev = Next = null;
	}
}

public class UIListItem : ListItemBase
{
	public	int Index;

	public	GameObject Target;

	public	UIListItem()
	{
		Index = -1;
		Target = null;
	}

	public	void SetIndex( int index )
	{
		if ( Index != index )
		{
			Index = index;

			if ( Target != null )
			{
				cUIScrollListBase sb = Target.GetComponent< cUIScrollListBase >();

				sb.ListItem = this;
			}
		}
	}
}
