/*
 * Handles the in-battle button actions: buying and using the speed item, turning the active
 * character, firing the weapon skill, opening help and settings, and showing short fading tips.
 * Most actions either call the active character through DDPartySystem or call named functions on
 * UI.ResourceManager.MainUIState.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using DG.Tweening;

public class NewDDGameManager : MonoSingleton<NewDDGameManager>
{
	public UISprite[] BattleStart;
	public UISprite StartData;
	public UILabel IntegrationLabel;
	public GameObject NewTaskUI_BossHead;
	public GameObject NewTaskUI_CharImage;
	public GameObject NewTaskUI_BRightButton;
	public GameObject Collect_Ore;
	public bool isNewTask_ChangeRole_LockButton = false;

	public GameObject tipsObject;
	public UILabel tipsLabel;
	private Tweener tipsTween;

	/// <summary>
	/// Does nothing unless speedManager reports user speed as available. A tutorial-granted item
	/// (newTaskItem) costs nothing. Otherwise, when SpeedNum is 0, the UI function receives -5, and
	/// its boolean result decides the purchase; a false result shows a tip and stops. Every path
	/// that gets past these checks clears the tutorial flag and uses the item.
	/// </summary>
	public void UseSpeedItem() {
		UI.ResourceManager.MainUIState.CallFunc("FunStep_NewTask_SetNewTask2in1_CSi7_2",0);

		if (!GameManager.getInstance().speedManager.IsUserSpeed()) {
			return;
		}
		if (!MonoSingleton<TutorialManager>.instance.newTaskItem) {
			BehaviorStatisticsManager.GetInstance ().TDOnBegin ("游戏内付费-加速-Buy");
			BehaviorStatisticsManager.GetInstance().TDOnCompleted("游戏内付费-加速-Buy");
			
			if (GameManager.getInstance().SpeedNum == 0) {
					UI.ResourceManager.MainUIState.PushArg(-5);
					UI.ResourceManager.MainUIState.CallFunc("Game_ConsumptionDiamond2",1);
					bool result = UI.ResourceManager.MainUIState.PopBoolean();
					if(!result){
							MonoSingleton<NewDDGameManager>.instance.ShowBattleTips("提示钻石不足，无法购买加速道具.");
							return;
					}
				



			MonoSingleton<NewDDGameManager>.instance.ShowBattleTips("成功消费5钻购买冲刺!");

			BehaviorStatisticsManager.GetInstance().TDOnBegin("游戏内付费-加速-Ok");
			BehaviorStatisticsManager.GetInstance().TDOnCompleted("游戏内付费-加速-Ok");
			}
		}

		MonoSingleton<TutorialManager>.instance.newTaskItem = false;
		ToSpeedItem ();
	}
	
	public void ToHelpUI()
	{
		UI.ResourceManager.MainUIState.CallFunc("SystemSettingUI_showHelp",0);
	}
	
	public void ToSettingUI()
	{
		UI.ResourceManager.MainUIState.CallFunc("MainUI_Setting_onLoad",0);
	}
	public void ToSpeedItem()
	{
		// A zero SpeedNum is raised to 1 before the active character uses the item and user speed
		// is ended.
		if (GameManager.getInstance().SpeedNum == 0) {
			GameManager.getInstance ().SpeedNum = 1;
		}
		DDPartySystem.system.activeCharacter.UseSpeedItem(false);
		GameManager.getInstance ().speedManager.EndUserSpeed();
	}
	public void ShowBattleTips(string tipstext)
	{
		tipsObject.SetActive (true);
		tipsLabel.text = tipstext;
		UIPanel panel = tipsObject.GetComponent<UIPanel> ();
		panel.alpha = 1f;
		// Fades the tip over two seconds and hides it at the end; a newer tip during the fade
		// kills the older tween first.
		if (tipsTween != null)
			tipsTween.Kill();
		tipsTween = DOTween.To(() => panel.alpha,  x => panel.alpha = x, 0f, 2f)
				.OnComplete(()=>{
							tipsObject.SetActive (false);
						});
	}
	
	public void UseWeaponSkill()
	{
		DDPartySystem.system.activeCharacter.UseWeaponSkill();
	}

	public void ChangeCharacterDirection()
	{
		// Ignored while the tutorial lock flag is set. During the add-role tutorial, a tutorial UI
		// function is called before the character turns.
		if (MonoSingleton<NewDDGameManager>.instance.isNewTask_ChangeRole_LockButton) {
			return;
		}
		if (GameManager.getInstance ().IsNewTask_AddRole) {
			UI.ResourceManager.MainUIState.CallFunc ("FunStep_NEW_TASK_ID_CHANGE_LEVEL_5_2", 0);
		}
		DDPartySystem.system.ChangeCharacterDirection(true);
	}
	
	public void SetStartAmount(float amount)
	{		
	}
	
}
