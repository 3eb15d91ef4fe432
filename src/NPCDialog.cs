using UnityEngine;

/// <summary>
/// The tutorial's talking NPC: its head (m_TalkSprite), a speech balloon with the line's text and an emotion mark.
/// DialogOn/DialogOff show and hide the whole dialog.
/// </summary>
public class NPCDialog : MonoSingleton<NPCDialog>
{
	public UISprite m_TalkSprite;
	public UILabel m_BalloonLabel;
	public UISprite m_EmotionSprite;

	public void DialogOn()
	{
		gameObject.SetActive(true);
	}

	public void DialogOff()
	{
		gameObject.SetActive(false);
	}

	/// <summary>Shows the line in the balloon at that font size (and the dialog with it).</summary>
	public void BalloonText(string strText, int iFontSize)
	{
		DialogOn();
		m_BalloonLabel.text = strText;
		m_BalloonLabel.fontSize = iFontSize;
		CLogger.Log("NPCDialog - " + m_TalkSprite.spriteName + ": " + strText);
	}

	public void EmotionOn(NPCEmotionType eEmotion)
	{
		m_EmotionSprite.spriteName = "Emotion_" + eEmotion;
	}

	/// <summary>The NPC who talks next.</summary>
	public void ChangeNpc(NPC_NAME eNpc)
	{
		m_TalkSprite.spriteName = eNpc.ToString();
	}
}
