/// <summary>
/// One entry of a stage result's hunt list (CGameResult.hunt_list); kept with the stored result through DDUtility's
/// serializer.
/// </summary>
[System.Serializable]
public class CUSTOM_HUNT_INFO
{
}
