using System.Collections.Generic;

/// <summary>
/// A barricade of the runner level; activeBaricateList holds the placed ones.
/// </summary>
public class Baricate : DDObject
{
	public static List<Baricate> activeBaricateList = new List<Baricate>();
}
