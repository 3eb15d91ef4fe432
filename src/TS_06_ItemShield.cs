using System.Collections;

/// <summary>
/// Battle tutorial step: the shield item. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_06_ItemShield : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
