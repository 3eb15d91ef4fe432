using System.Collections;

/// <summary>
/// Battle tutorial step: tagging the elf. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_16_TagElf : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
