using UnityEngine;

/// <summary>
/// A batch of level pieces placed ahead of the party.
/// </summary>
public class DDLevelBatch : MonoBehaviour
{
}
