/*
 * Singleton panel holding the Google, leaderboard and achievement button sprites and labels; Close
 * hides it by deactivating its game object.
 */
using UnityEngine;

public class UI_GooglePlayButton : MonoSingleton<UI_GooglePlayButton> {

	public UISprite m_GoogleButtonSpr;
	public UISprite m_LeaderboardButtonSpr;
	public UISprite m_AchivementButtonSpr;
    public UILabel[] Labels;
    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
    }

    public void ClickGoogle()
    {
    }

    public void ClickLearderBoards()
    {
    }

    public void ClickAchievements()
    {
    }

    public void Close()
	{
		gameObject.SetActive(false);
	}
}
