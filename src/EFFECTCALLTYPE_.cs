/// <summary>
/// Where DDEffectCaller puts its effect: ATTACH_ under the point it plays at, ROOT_ at that position in the pool.
/// </summary>
public enum EFFECTCALLTYPE_
{
	ATTACH_,
	ROOT_,
}
