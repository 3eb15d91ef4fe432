using System.Collections;

/// <summary>
/// Battle tutorial step: bringing the target down. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_11_TargetDown : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
