using Microsoft.Data.Sqlite;

/// <summary>
/// A forward-only cursor over a query's rows. Step moves to the next row.
/// </summary>
public class SQLiteQuery
{
	private SqliteCommand m_Command;
	private SqliteDataReader m_Reader;

	public SQLiteQuery(SqliteCommand cmd)
	{
		m_Command = cmd;
		m_Reader = cmd.ExecuteReader();
	}

	/// <summary>
	/// Moves to the next row; false when there is none.
	/// </summary>
	public bool Step()
	{
		return m_Reader.Read();
	}

	public int GetOrdinal(string strColumn)
	{
		return m_Reader.GetOrdinal(strColumn);
	}

	public int GetInt32(int iColumn)
	{
		return m_Reader.GetInt32(iColumn);
	}

	public string GetString(int iColumn)
	{
		return m_Reader.GetString(iColumn);
	}

	public string GetString(string strColumn)
	{
		return m_Reader.GetString(m_Reader.GetOrdinal(strColumn));
	}

	public void Close()
	{
		m_Reader.Close();
		m_Command.Dispose();
	}
}
