using UnityEngine;

/// <summary>
/// A monster's bullet: Shoot sends it from a position toward the party (-z) at a speed; m_AttData is the hit it
/// deals; reaching a hero counts a hit the party takes.
/// </summary>
public class MonsterBullet : MonoBehaviour
{
	public AttackData m_AttData;

	private float m_fSpeed;
	private Monster m_Owner;

	public void Shoot(float fSpeed, Vector3 vPos, Monster owner)
	{
		m_fSpeed = fSpeed;
		m_Owner = owner;
		transform.parent = null;
		transform.position = vPos;
		gameObject.SetActive(true);
		CLogger.Log(string.Format("MonsterBullet::Shoot - from {0} at {1} speed {2}", owner.name, vPos, fSpeed));
	}

	void Update()
	{
		transform.position += new Vector3(0.0f, 0.0f, -m_fSpeed * Time.deltaTime);
	}

	void OnCollisionEnter(Collision refColl)
	{
		if (refColl.gameObject.GetComponent<DDPlayerCharacter>() != null)
			GameManager.getInstance().AddHit();
	}
}
