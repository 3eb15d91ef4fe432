/*
 * Class-skill window for one character: UpdateSkillWindow shows the window and hands each skill
 * button its matching entry of the player's class-skill list, OnSelectSkill moves a highlight onto
 * a chosen button, and GetSkillID creates an ability from an ID typed into a debug label and gives
 * it to the player.
 */
using UnityEngine;

public class UI_ClassSkill_Main : MonoSingleton<UI_ClassSkill_Main>
{
	//-------------------------------------------------------------
	private DDPlayerCharacter m_TargetPlayer;
	public UILabel m_Debug_InputSkillLabel; 
	//-------------------------------------------------------------
	public UITweener m_SelectSprite;
	//-------------------------------------------------------------
	public Button_Skill[] m_ButtonSkillList = new Button_Skill[8];
	//-------------------------------------------------------------
	void OnEnable()
	{
		// The highlight stays hidden on each open until OnSelectSkill places it.
		m_SelectSprite.gameObject.SetActive(false);
	}
	void OnDisable()
	{
	}

	//-------------------------------------------------------------
	public void UpdateSkillWindow(DDPlayerCharacter player)
	{
		this.gameObject.SetActive(true);
		m_TargetPlayer = player;
		// player.m_ClassSkillList needs at least as many entries as there are buttons.
		for(int i=0; i<m_ButtonSkillList.Length; i++)
		{
			m_ButtonSkillList[i].UpdateSkillButton(player.m_ClassSkillList[i], player);
		}
	}
	public void ReUpdateSkillButtons()
	{
		for(int i=0; i<m_ButtonSkillList.Length; i++)
		{
			m_ButtonSkillList[i].ReUpdate();
		}
	}

	public void Debug_GetSkill()
	{
		

	}
	public void GetSkillID()
	{
		string strSkillID = m_Debug_InputSkillLabel.text;
		// Non-numeric label text makes Convert.ToInt32 throw; m_TargetPlayer must already be set
		// by UpdateSkillWindow.
		int nID = System.Convert.ToInt32(strSkillID);
		DDAbility ability = Singleton<DDGameDataParser>.instance.CreateAbility(nID, 1, false);
		ability.transform.parent = m_TargetPlayer.transform;

		m_TargetPlayer.SetSkill(ability);

		CLogger.Speak("DDAbility Create :: " + ability.m_AbilityInfo.charName);


		// A weapon skill also becomes the player's and the equip system's chosen weapon ability,
		// and its skill gage becomes the player's max gage.
		Ability_WeaponSkill weaponSkill = ability as Ability_WeaponSkill;
		if(weaponSkill != null)
		{
			m_TargetPlayer.m_SpecifyWeaponSkill = weaponSkill;
			m_TargetPlayer.m_EquipSystem.m_SpecifyWeaponAbility = weaponSkill;
			m_TargetPlayer.SetMaxGage(m_TargetPlayer.m_SpecifyWeaponSkill.m_iSkillGage);
		}
	}
	public void OnSelectSkill(Transform target)
	{
		if(m_SelectSprite.gameObject.activeSelf == false)
		{
			m_SelectSprite.gameObject.SetActive(true);
		}

		m_SelectSprite.transform.position = target.transform.position;
	}
}
