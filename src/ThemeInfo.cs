/*
 * Keeps the current level theme in a singleton that survives scene loads.
 */
using UnityEngine;

public class ThemeInfo : MonoSingleton<ThemeInfo>
{
	public LEVELTHEME__ m_Theme;
	
	public LEVELTHEME__ theme
	{
		get { return m_Theme; }
	}
	
	protected override void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}
	
	public void	ChangeTheme()
	{
		// Steps to the next theme. Reaching Intro_Point or beyond wraps back to Town, so no value
		// from Intro_Point on is ever kept.
		m_Theme = m_Theme+1;
		
		if ( m_Theme >= LEVELTHEME__.Intro_Point)
		{
			m_Theme = LEVELTHEME__.Town;
		}
		
		switch (m_Theme)
		{
		case LEVELTHEME__.Catacomb:
		CLogger.Log("Change Theme _ Catacomb.");
		break;
		case LEVELTHEME__.Forest:
		CLogger.Log("Change Theme _ Forest.");
		break;
		case LEVELTHEME__.Town:
		CLogger.Log("Change Theme _ Town.");
		break;
		}
	}
}
