/*
 * Fills an account summary panel from a CAccountInfo and switches to the no-data pivot when the
 * info is null. The leader's icon and name come from the Reference database's character list,
 * keyed by leader_id.
 */
using UnityEngine;

public class UIAccountInfo : MonoBehaviour 
{
	//===============================
	public UILabel m_PlayerLevelLabel;

	public UISprite m_LeaderIcon;
	public UILabel m_LeaderNameLabel;
	public UILabel m_LeaderLevelLabel;

	public UILabel m_CashLabel;
	public UILabel m_CoinLabel;
	//===============================

	public GameObject m_DataPivot;
	public GameObject m_NoDataPivot;


	//==============================================
	public void	UpdateAccountInfo(CAccountInfo info)
	{
		if(info == null)
		{
			m_DataPivot.gameObject.SetActive(false);
			m_NoDataPivot.gameObject.SetActive(true);
		}
		else
		{
			m_DataPivot.gameObject.SetActive(true);
			m_NoDataPivot.gameObject.SetActive(false);

			m_PlayerLevelLabel.text = string.Format( "Player Lv.{0}", info.level );

			var db = Singleton<GameDB>.instance.GetDBConnection(DDDBLIST_.Reference);

			// Reads only the first row that Step moves to; leader_id is formatted straight into
			// the query text.
			SQLiteQuery	query = db.GetQuary( string.Format( "Select * From Character_ChrList Where item_id = {0}",info.leader_id) );
			query.Step();
			
			string	iconSpriteName = query.GetString("icon_sprite_name");
			string leaderName = query.GetString("name");			
			
			query.Close();
			
			m_LeaderIcon.spriteName = iconSpriteName;
			m_LeaderNameLabel.text = leaderName;
			m_LeaderLevelLabel.text = string.Format( "Lv.{0}", info.leader_level );
			
			m_CashLabel.text = info.cash.ToString();
			m_CoinLabel.text = info.coin.ToString();
		}
	}
}
