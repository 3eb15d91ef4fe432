using System.Collections;

/// <summary>
/// One step of the menu tutorial: its dialog lines and the Flow coroutine the manager runs; EndSequence ends it.
/// </summary>
[System.Serializable]
public abstract class MenuTutorialSequence
{
	public NPCDialogControl[] m_Dialog_Arr;

	public abstract IEnumerator Flow(NPCDialogControl[] dialog_Arr);

	public virtual void EndSequence()
	{
		MonoSingleton<MenuTutorialManager>.instance.EndSequence(this);
	}
}
