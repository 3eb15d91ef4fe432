/*
 * Queues unlock announcements for characters and difficulties and plays them one at a time.
 * PlayUnlockAct dequeues the next entry, fills the matching labels, activates the panel and runs
 * _Act. _Act plays the locker and unlocker animations in turn, then reveals the character or
 * difficulty pivot. Close hides the panel when the queue is empty and otherwise plays the next
 * entry, so entries added through AddUnlockActData show in order as each one is dismissed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_UnlockAct : MonoSingleton<UI_UnlockAct>
{
	//===============================
	public GameObject m_LockerObj;
	public GameObject m_UnlockerObj;

	//===============================
	public GameObject m_DifficultyPivot;
	public UILabel m_DifficultyLabel;
	public UILabel m_DiffDescLabel;
	public UISprite m_DifficultySprite;

	//===============================
	public GameObject m_CharacterPivot;
	public UILabel m_CharacterNickLabel;
	public UILabel m_CharacterNameLabel;
	public UISprite m_CharacterIconSpr;
	//===============================


	private UnlockActData  m_UsingActData;

	private Queue<UnlockActData> m_UnlockActData_Queue = new Queue<UnlockActData>();


	/// <summary>
	/// Dequeue throws on an empty queue, so callers check Count first. The entry is kept in
	/// m_UsingActData so _Act can pick the pivot.
	/// </summary>
	private void UpdateUnlockAct()
	{
		UnlockActData dequeueData = m_UnlockActData_Queue.Dequeue();
		m_UsingActData = dequeueData;

		switch( dequeueData.actType )
		{
		case UnlockActType.Character:  UpdateUnlockAct_Character(dequeueData);  break;
		case UnlockActType.Difficulty: UpdateUnlockAct_Difficulty(dequeueData); break;
		}
	}


	private void UpdateUnlockAct_Character(UnlockActData data)
	{
		m_CharacterNickLabel.text = data.subDesc;
		m_CharacterNameLabel.text = data.mainDesc;
		m_CharacterIconSpr.spriteName = data.spriteName;
	}


	private void UpdateUnlockAct_Difficulty(UnlockActData data)
	{
		m_DifficultyLabel.text    = data.mainDesc;
		m_DiffDescLabel.text	  = GString.Append("You can play {0}!", data.mainDesc.ToLower());
		m_DifficultySprite.color   = data.spriteColor;
	}


	//==============================================
	public	void	Close()
	{
		if(this.m_UnlockActData_Queue.Count == 0) 
		{
			this.gameObject.SetActive(false);
		} 
		else
		{
			PlayUnlockAct();
		}
	}

	IEnumerator _Act()
	{
		m_CharacterPivot.SetActive(false);
		m_DifficultyPivot.SetActive(false);

		m_UnlockerObj.gameObject.SetActive(false);
		m_LockerObj.gameObject.SetActive(true);
		// Setting time back to 0 replays each clip from its start when the act runs again for the
		// next queued entry.
		m_LockerObj.animation["Locker"].time = 0;
		m_LockerObj.animation.Play("Locker");

		yield return new WaitForSeconds(m_LockerObj.animation["Locker"].length);

		m_LockerObj.gameObject.SetActive(false);

		m_UnlockerObj.gameObject.SetActive(true);
		m_UnlockerObj.animation["Unlocker"].time = 0;
		m_UnlockerObj.animation.Play("Unlocker");

		yield return new WaitForSeconds(m_UnlockerObj.animation["Unlocker"].length);

		m_UnlockerObj.gameObject.SetActive(false);


		switch(m_UsingActData.actType)
		{
		case UnlockActType.Difficulty: m_DifficultyPivot.gameObject.SetActive(true); break;
		case UnlockActType.Character:  m_CharacterPivot.gameObject.SetActive(true);  break;
		}
	}


	public void AddUnlockActData(UnlockActData unlock)
	{
		m_UnlockActData_Queue.Enqueue(unlock);
	}


	public void PlayUnlockAct()
	{
		// Registers this component as the singleton instance before the queue is read.
		MonoSingleton<UI_UnlockAct>.instance = this;

		if(m_UnlockActData_Queue.Count == 0) return; 

		UpdateUnlockAct();

		gameObject.SetActive(true);

		StartCoroutine(_Act());
	}
}
