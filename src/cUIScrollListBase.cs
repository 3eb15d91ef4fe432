/*
 * Holds the UIListItem that UIListItem.SetIndex assigns to it.
 */
using UnityEngine;

public class cUIScrollListBase : MonoBehaviour 
{
	public UIListItem ListItem;

	
}
