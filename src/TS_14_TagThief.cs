using System.Collections;

/// <summary>
/// Battle tutorial step: tagging the thief. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_14_TagThief : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
