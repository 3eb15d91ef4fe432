using System.Collections;

/// <summary>
/// Battle tutorial step: the side jump. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_13_SideJump : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
