/*
 * Runs the opening sequence. It may play a full-screen logo video, then shows a logo sprite while
 * the camera background fades from black to white, holds for about 2.3 seconds and fades back. If
 * asset bundles are already downloaded it loads Intro. Otherwise it either shows a tutorial
 * prompt, whose buttons call ClickTutorial or ClickDownload, or goes straight to the download
 * scene through LoadScene. Each exit path calls SceneChange on the effect pool when one exists,
 * before the level loads.
 */
using UnityEngine;
using System.Collections;

public class PreIntroController : MonoBehaviour 
{	
	public GameObject m_TutorialQuaryImage;
	public GameObject m_PriroMexLogoSprite;
	public Camera m_Camera;

	bool m_bClick = false;
	float m_fFadeTime = 0.5f;
	float m_fStopTime = 2.3f;


	/// <summary>
	/// This flag is static, so it survives scene reloads and the one-time log in AppsFlyerInit runs
	/// once per app session.
	/// </summary>
	private static bool st_bAppsFlyerInit = false;
	void Awake()
	{
		AppsFlyerInit();
	}

	private void AppsFlyerInit()
	{
		if (st_bAppsFlyerInit)
		{
			return;
		}

		st_bAppsFlyerInit = true;
		CLogger.Log("★★★★★★★★★★AppsFlyerInitializing★★★★★★★★★★★★★");
	}



	// Use this for initialization
	void Start () 
	{
		StartCoroutine(Intro());		
	}

	IEnumerator Intro()
	{
		yield return null;
		
		CLogger.Log("PreIntroController::Intro() - PlayMovie Start");
		if( MonoSingleton<DDGameConfig>.instance.m_BDisableRGObject ==false)
		{
			Handheld.PlayFullScreenMovie("RGLogoVideo.mp4",Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
		}
		CLogger.Log("PreIntroController::Intro() - PlayMovie end");
		
		yield return new WaitForSeconds(0.5f);
		float fTime = 0f;		
		
		CLogger.Log("PreIntroController::Intro() - Wait For Seconds");
		
		m_PriroMexLogoSprite.gameObject.SetActive(true);
		
		CLogger.Log("PreIntroController::Intro() - SetActive LogoSprite");
		
		yield return null;
		fTime = 0f;
		// fT can pass 1 on the last frame, e.g. fTime 0.52 gives 1.04. Color.Lerp clamps it, and
		// the exact end color is set after the loop.
		while(fTime <= m_fFadeTime)
		{
			fTime += Time.deltaTime;
			float fT = fTime / m_fFadeTime;	
			
			m_Camera.backgroundColor = Color.Lerp(Color.black, Color.white, fT);
			yield return null;
		}
		m_Camera.backgroundColor = Color.white;
		fTime = 0f;
		while(fTime <= m_fStopTime)
		{
			fTime += Time.deltaTime;
			yield return null;
		}
		
		fTime = 0f;		
		while(fTime <= m_fFadeTime)
		{
			fTime += Time.deltaTime;
			float fT = fTime / m_fFadeTime;	
			m_Camera.backgroundColor = Color.Lerp(Color.white, Color.black, fT);
			yield return null;
		}
		m_Camera.backgroundColor = Color.black;
		yield return new WaitForSeconds(0.5f);
		
		bool bAssetDownload = DDAssetBundleDownload.IsAssetBundeVersionDownloaded();
		
		if(DDEffectPool.isCreate)
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		
		if(!bAssetDownload)
		{
			m_PriroMexLogoSprite.gameObject.SetActive(false);
			
			// The tutorial prompt shows unless the download scene was entered before (flag value
			// 1); full-asset mode shows the prompt in either case.
			if( (PlayerPrefs.GetInt("IsAssetBundleDownSceneEnter",0) !=1 )|| MonoSingleton<DDGameConfig>.instance.m_bFullAssetMode == true)
			{
				m_TutorialQuaryImage.gameObject.SetActive(true);
			}
			else
			{
				// LoadScene reads these statics to learn which level to load next and which level
				// it came from.
				LoadingScene.st_strLoadLevelName = "DownloadAssetBundle";
				LoadingScene.st_strpreLevelName = Application.loadedLevelName;
				Application.LoadLevel("LoadScene");
			}
		}
		else
		{
			EndLoad();
		}
	}
	

	public void EndLoad()
	{
		if(DDEffectPool.isCreate)
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		
		Application.LoadLevel("Intro");
	}
	
	
	public void ClickTutorial()
	{
		// m_bClick stops repeated taps from starting more than one scene load; ClickDownload uses
		// the same flag.
		if(m_bClick)
			return;
		
		m_bClick = true;
		
		if(DDEffectPool.isCreate)
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		
		
		LoadingScene.st_strLoadLevelName = "Tutorial";
		LoadingScene.st_strpreLevelName = Application.loadedLevelName;
		Application.LoadLevel("LoadScene");
	}
	
	public void ClickDownload()
	{
		if(m_bClick)
			return;
		
		MonoSingleton<SoundListener>.instance.PlayBGM(null);
		
		if(DDEffectPool.isCreate)
		{
			DDEffectPool.GetEffectPool().SceneChange();
		}
		m_bClick = true;
		Application.LoadLevel("DownloadAssetBundle");
	}
}
