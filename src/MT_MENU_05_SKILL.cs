/*
 * Walks the player through the skill menu as one coroutine. It switches the NPC and darkens the
 * screen. It then has the player tap, in turn, the skill button, a skill icon, the purchase
 * button, the message box's accept button and the equip button, with NPC dialog before and after.
 * Each tap step shows the touch guide at a fixed position, gets a click checker from
 * ModifyButtonLayer and polls it every frame. Once clicked, it repeats the call with the same
 * object and hides the guide. EndSequence is called last to hand control on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MT_MENU_05_SKILL : MenuTutorialSequence
{
	public GameObject Skill_Btn;
	public GameObject Skill_Icon;
	public GameObject Skill_Purchase;
	public GameObject Skill_Equip;

	public override IEnumerator Flow( NPCDialogControl[] dialog_Arr )
	{
		MonoSingleton<NPCDialog>.instance.ChangeNpc( NPC_NAME.NPC_frost );

		yield return new WaitForSeconds( 0.5f );

		MonoSingleton<MenuTutorialManager>.instance.ShadowOn();

		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( true, new Vector3( -100, -435, 0), Quaternion.AngleAxis( 180, new Vector3(0,0,1) ) );
		//"기술" 누르기
		ButtonClickCheck _Click = MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Btn );
		
		// Polled once per frame; the flow stays here until the button reports a click, with no
		// timeout.
		while( false==_Click.IsButtonClick )
		{
			yield return null;
		}
		
		// The same object is passed again once it has been clicked, pairing with the earlier call;
		// the checker returned here is not kept.
		MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Btn );
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( false );
		
		// 대화 1, 2
		int _mid = 2;
		for( int i = 0; i < _mid; ++i )
		{
			MonoSingleton<NPCDialog>.instance.BalloonText( dialog_Arr[i].m_strText,
			                                               dialog_Arr[i].m_iFontSize );
			
			MonoSingleton<NPCDialog>.instance.EmotionOn( dialog_Arr[i].emotionType );
			
			if( dialog_Arr[i].m_bAutoDialog == true )
			{
				yield return new WaitForSeconds( dialog_Arr[i].m_fTextUpdateTime );
			}
			else
			{
				// The 0.3 s pause comes before polling, so a press during the pause is not
				// counted; GetMouseButtonDown is true only on the frame the button goes down.
				yield return new WaitForSeconds( 0.3f );
				
				bool bMouseButtonDown = Input.GetMouseButtonDown(0);
				
				while( false == bMouseButtonDown )
				{
					yield return null;
					bMouseButtonDown = Input.GetMouseButtonDown(0);
				}
				
				// After a tap, the next line waits 0.2 s; the balloon is not hidden between lines
				// here, only by DialogOff after the loop.
				yield return new WaitForSeconds( 0.2f );
			}
		}
		
		MonoSingleton<NPCDialog>.instance.DialogOff();
		yield return new WaitForSeconds( 0.5f );


		// 이 기술 사용해보기
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( true, new Vector3( -124, -82, 0), Quaternion.AngleAxis( 180, new Vector3(0,0,1) ) );
		// 아이콘 누르기
		_Click = MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Icon );
		
		while( false==_Click.IsButtonClick )
		{
			yield return null;
		}

		MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Icon );
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( false );

		// 속성 구입 누르기
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( true, new Vector3( 112, 25, 0));
		_Click = MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Purchase );
		
		while( false==_Click.IsButtonClick )
		{
			yield return null;
		}
		
		MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Purchase );
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( false );






		// 구입하기 누르기

		ChangeLayersRecursively( MonoSingleton<MessageBoxController>.instance.transform, "MainMenu_2D_PopUp2" );

		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( true, new Vector3( 140, -187, 0));
		// The accept button comes from the MessageBoxController singleton, not from a field of
		// this sequence.
		_Click = MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( MonoSingleton<MessageBoxController>.instance.AcceptBtn );
		
		while( false==_Click.IsButtonClick )
		{
			yield return null;
		}
		
		MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( MonoSingleton<MessageBoxController>.instance.AcceptBtn );
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( false );


		ChangeLayersRecursively( MonoSingleton<MessageBoxController>.instance.transform, "Layer_MessageBox" );




		// 장착하기 누르기
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( true, new Vector3( 108, 9, 0));
		_Click = MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Equip );
		
		while( false==_Click.IsButtonClick )
		{
			yield return null;
		}

		MonoSingleton<MenuTutorialManager>.instance.ModifyButtonLayer( Skill_Equip );
		MonoSingleton<UserInputGuide>.instance.SetPosition_TouchGuide( false );

		// 대화 3
		for( int i = _mid; i < dialog_Arr.Length; ++i )
		{
			MonoSingleton<NPCDialog>.instance.BalloonText( dialog_Arr[i].m_strText,
			                                               dialog_Arr[i].m_iFontSize );
			
			MonoSingleton<NPCDialog>.instance.EmotionOn( dialog_Arr[i].emotionType );
			
			if( dialog_Arr[i].m_bAutoDialog == true )
			{
				yield return new WaitForSeconds( dialog_Arr[i].m_fTextUpdateTime );
			}
			else
			{
				yield return new WaitForSeconds( 0.3f );
				
				bool bMouseButtonDown = Input.GetMouseButtonDown(0);
				
				while( false == bMouseButtonDown )
				{
					yield return null;
					bMouseButtonDown = Input.GetMouseButtonDown(0);
				}
				
				yield return new WaitForSeconds( 0.2f );
			}
		}
		
		MonoSingleton<NPCDialog>.instance.DialogOff();
		yield return new WaitForSeconds( 1f );

		// The shadow turned on at the start is turned off only here, after a 1 s wait and before
		// EndSequence.
		MonoSingleton<MenuTutorialManager>.instance.ShadowOff();
		
		EndSequence();
		
	}

	/// <summary>
	/// Sets the named layer on trans and then, depth first, on every descendant; each child's whole
	/// subtree is done before its next sibling.
	/// </summary>
	public static void ChangeLayersRecursively( Transform trans, string name )
	{
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		
		foreach( Transform child in trans )
		{
			ChangeLayersRecursively(child, name);
		} 
	}
}
