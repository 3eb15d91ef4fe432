using UnityEngine;

/// <summary>The pet level-up cut-scene: shows the act for m_fActTime seconds, then calls back.</summary>
public class Acting_PetUpgrade : Acting<Acting_PetUpgrade>
{
	public static void StartPetUpgradeAct(DDPetInfo petInfo, EventDelegate.Callback onEnd)
	{
		CLogger.Log(string.Format("Acting_PetUpgrade::StartPetUpgradeAct - {0} Lv.{1}", petInfo.name, petInfo.level));
		instance.StartCoroutine(instance._Act(onEnd));
	}
}
