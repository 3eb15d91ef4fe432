using System.Collections;

/// <summary>
/// Battle tutorial step: the magnet item. Plays its dialog lines, then the next step.
/// </summary>
[System.Serializable]
public class TS_08_ItemMagnet : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		EndSequence();
	}
}
