using System.Collections;
using UnityEngine;

/// <summary>The pet level-up cut-scene: shows the act for m_fActTime seconds, then calls back.</summary>
public class Acting_PetUpgrade : MonoSingleton<Acting_PetUpgrade>
{
	public float m_fActTime = 1f;
	public GameObject m_ActObject;

	public static void StartPetUpgradeAct(DDPetInfo petInfo, EventDelegate.Callback onEnd)
	{
		CLogger.Log(string.Format("Acting_PetUpgrade::StartPetUpgradeAct - {0} Lv.{1}", petInfo.name, petInfo.level));
		instance.StartCoroutine(instance._Act(onEnd));
	}

	IEnumerator _Act(EventDelegate.Callback onEnd)
	{
		if (m_ActObject == null)
		{
			m_ActObject = new GameObject("Act");
			m_ActObject.transform.parent = transform;
		}
		m_ActObject.SetActive(true);
		yield return new WaitForSeconds(m_fActTime);
		m_ActObject.SetActive(false);
		onEnd();
	}
}
