using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// Owns the game's SQLite databases, one DBConnection per DDDBLIST_ slot. The Reference database
/// is built under persistentDataPath from the SQL text in Resources/Reference.sql.
/// </summary>
public class GameDB : Singleton<GameDB>
{
	private bool m_bAwake = false;
	private Dictionary<DDDBLIST_, DBConnection> m_DBConnection_Dic = new Dictionary<DDDBLIST_, DBConnection>();

	/// <summary>
	/// Runs once: rebuilds Reference.db from the shipped SQL and puts it in the Reference slot.
	/// Later calls keep the slots as they are, including one changed by ChangeGameDB.
	/// </summary>
	public void ForceAwake()
	{
		if (m_bAwake)
			return;
		m_bAwake = true;

		string strPath = Application.persistentDataPath + "/Reference.db";
		File.Delete(strPath);

		TextAsset sql = Resources.Load("Reference") as TextAsset;
		using (SqliteConnection conn = new SqliteConnection("Data Source=" + strPath + ";Pooling=False"))
		{
			conn.Open();
			SqliteCommand cmd = conn.CreateCommand();
			cmd.CommandText = sql.text;
			cmd.ExecuteNonQuery();
		}

		m_DBConnection_Dic[DDDBLIST_.Reference] = new DBConnection(strPath);
	}

	public DBConnection GetDBConnection(DDDBLIST_ eDB)
	{
		ForceAwake();
		return m_DBConnection_Dic[eDB];
	}

	/// <summary>
	/// Closes the slot's connection; its next query opens the file at strPath.
	/// </summary>
	public void ChangeGameDB(DDDBLIST_ eDB, string strPath)
	{
		GetDBConnection(eDB).Close();
		m_DBConnection_Dic[eDB] = new DBConnection(strPath);
	}
}
