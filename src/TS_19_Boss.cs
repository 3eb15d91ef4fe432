using System.Collections;

/// <summary>
/// Battle tutorial's last step: the boss. Plays its dialog lines, then ends the tutorial.
/// </summary>
[System.Serializable]
public class TS_19_Boss : TutorialSequence
{
	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		yield return PlayDialog( dialog_Arr );
		MonoSingleton<TutorialManager>.instance.EndTutorial();
		EndSequence();
	}
}
