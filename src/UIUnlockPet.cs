/*
 * Plays a pet unlock. The locker animation runs, then the unlocker animation, each waited out for
 * its clip length, then a window shows the pet's name and icon. Close starts the game result
 * reward display and hides everything.
 */
using UnityEngine;
using System.Collections;

public class UIUnlockPet : MonoBehaviour
{
	//===============================
	public Animation mUnlockerAnimation;
	public Animation mLockerAnimation;
	//===============================

	//===============================
	public GameObject mMessageWindow;
	public UILabel mPetNameLabel;
	public UISprite mPetIcon;
	//===============================



	//==============================================
	public void	UpdateUI(DDPetInfo info)
	{
		base.gameObject.SetActive(true);
		StartCoroutine(_CRUpdateUI_NewPet(info));	
	}

	IEnumerator _CRUpdateUI_NewPet(DDPetInfo info)
	{
		mLockerAnimation.gameObject.SetActive(true);

		// The wait is set by the clip length rather than an animation event, so the timing follows
		// whichever clip is assigned.
		yield return new WaitForSeconds(mLockerAnimation.clip.length);

		mLockerAnimation.gameObject.SetActive(false);
		mUnlockerAnimation.gameObject.SetActive(true);

		yield return new WaitForSeconds(mUnlockerAnimation.clip.length);

		mUnlockerAnimation.gameObject.SetActive(false);

		mPetNameLabel.text = info.name;
		mPetIcon.spriteName = info.iconSpriteName;
		mMessageWindow.gameObject.SetActive(true);
	}

	public	void	Close()
	{
		MonoSingleton<UI_GameResult>.instance.ShowReward();

		mMessageWindow.gameObject.SetActive(false);
		base.gameObject.SetActive(false);
	}


}
