using System.Collections.Generic;

/// <summary>
/// A trap of the runner level; the placed ones are listed until ClearTrapList.
/// </summary>
public class D_Trap : DDObject
{
	private static List<D_Trap> st_TrapList = new List<D_Trap>();

	public static void ClearTrapList()
	{
		st_TrapList.Clear();
	}
}
