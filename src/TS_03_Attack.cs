using System.Collections;

/// <summary>
/// Battle tutorial step: attacking. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_03_Attack : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
