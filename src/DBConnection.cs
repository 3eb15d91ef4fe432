using Microsoft.Data.Sqlite;

/// <summary>
/// One SQLite database file. The connection opens on the first query and again after Close.
/// </summary>
public class DBConnection
{
	private string m_strPath;
	private SqliteConnection m_Connection;

	public DBConnection(string strPath)
	{
		m_strPath = strPath;
	}

	public SQLiteQuery GetQuary(string strQuery)
	{
		if (m_Connection == null)
		{
			// Without pooling, Close really releases the file.
			m_Connection = new SqliteConnection("Data Source=" + m_strPath + ";Pooling=False");
			m_Connection.Open();
		}

		SqliteCommand cmd = m_Connection.CreateCommand();
		cmd.CommandText = strQuery;
		return new SQLiteQuery(cmd);
	}

	public void Close()
	{
		if (m_Connection != null)
		{
			m_Connection.Close();
			m_Connection = null;
		}
	}
}
