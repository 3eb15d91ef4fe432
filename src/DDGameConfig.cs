using UnityEngine;


public class DDGameConfig : MonoSingleton<DDGameConfig>
{
	public	bool		m_bConnectPreviewBuildServer = false;
	
	public	bool		m_bFullAssetMode = false;
	
	// Temporary Logo Disable
	public	bool		m_BDisableRGObject = false;
	public	bool		m_bDontSendRGA	= false;

	public	bool		m_bRemoveGoogleBillingButton = false;
	
	// To intialize database, using AssetBundle's resource db rather than document folder's one
	public	bool		m_bForceUseLocalDB =false;
	public 	string  	m_strBuildDate = null;
	public	string		m_strBuildVersion = null;

	public bool m_bTestIOSPurchaseData =false;
	public bool m_bTestIOSGameCenter = false;
	
	public	int			m_MajorVersion = 0;
	public int			m_MinorVersion = 0;
	public int			m_BuildVersion = 0;
	public int			m_RevisionVersion = 0;
	//0.0.0.0 version format
	
	static int _index = 0;
	protected override void Awake()
	{
		_index++;

		if(_index > 1)
		{
			Destroy(gameObject);
			return;
		}

		Application.targetFrameRate = 60;
		DontDestroyOnLoad(gameObject);
		base.Awake();

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void ResetGCAchievements()
	{
#if UNITY_IPHONE
		m_bTestIOSGameCenter = true;
		
		if(HI_GameCenter.Inst.isAuthenticated() == true)
		{
			HI_GameCenter.Inst.ResetAchievements();
		}

#endif
	}

	public void SetServerVersion(string serverVersion)
	{
		string[] parts = serverVersion.Split('.');
		m_MajorVersion = int.Parse(parts[0]);
		m_MinorVersion = int.Parse(parts[1]);
		m_BuildVersion = int.Parse(parts[2]);
		m_RevisionVersion = int.Parse(parts[3]);
	}
}
