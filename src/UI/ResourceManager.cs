using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UI
{
	/// <summary>
	/// Shares the UI atlases, fonts and animation clips by name; the users count their references
	/// (see UIResourceBase). They load from Resources:
	///   UI/Atlas/&lt;name&gt;  a prefab with a UIAtlas
	///   UI/Font/&lt;name&gt;   a prefab with a UIFont
	///   UI/Anim/&lt;name&gt;   an AnimationClip
	///   UI/Font/defaultFont  the dynamic Font of labels with no bitmap font
	/// Also holds the main menu's Lua state, MainUIState, running Resources/Lua/MainUI.lua.
	/// </summary>
	public class ResourceManager
	{
		public class RefUIAtlas
		{
			public UIAtlas atlas;
			public int refCount;
		}

		public class RefUIFont
		{
			public UIFont font;
			public int refCount;
		}

		public class RefUIAnimationClip
		{
			public AnimationClip clip;
			public int refCount;
		}

		private static ResourceManager s_Instance;
		private static Game.LuaState s_MainUIState;

		public Font defaultFont = Resources.Load("UI/Font/defaultFont", typeof(Font)) as Font;

		private Dictionary<string, RefUIAtlas> m_UIAtlas_Dic = new Dictionary<string, RefUIAtlas>();
		private Dictionary<string, RefUIFont> m_UIFont_Dic = new Dictionary<string, RefUIFont>();
		private Dictionary<string, RefUIAnimationClip> m_UIClip_Dic = new Dictionary<string, RefUIAnimationClip>();

		public static ResourceManager GetInstance()
		{
			if (s_Instance == null)
				s_Instance = new ResourceManager();
			return s_Instance;
		}

		/// <summary>
		/// The main menu's Lua state, created on first use with MainUI.lua run in it.
		/// </summary>
		public static Game.LuaState MainUIState
		{
			get
			{
				if (s_MainUIState == null)
				{
					s_MainUIState = new Game.LuaState();
					s_MainUIState.Register("Log", Lua_Log);
					s_MainUIState.Register("Player_PayCash", DDPlayer.Lua_PayCash);
					s_MainUIState.Register("Player_UseItem", DDPlayer.Lua_UseItem);
					s_MainUIState.Register("Player_RecordStage", DDPlayer.Lua_RecordStage);
					s_MainUIState.Register("CGExit2", CGLogic.CGExit2);
					s_MainUIState.DoString((Resources.Load("Lua/MainUI") as TextAsset).text);
				}
				return s_MainUIState;
			}
		}

		/// <summary>
		/// True only on the first start with this data folder (no marker file yet), and writes the
		/// marker. CGLogic then clears PlayerPrefs, so prefs left from an earlier install do not
		/// skip the opening CG.
		/// </summary>
		public static bool CheckOneTo()
		{
			string strPath = Application.persistentDataPath + "/OneTo";
			if (File.Exists(strPath))
				return false;
			File.WriteAllText(strPath, string.Empty);
			return true;
		}

		public RefUIAtlas GetUIAtlas(string name)
		{
			RefUIAtlas refAtlas;
			if (!m_UIAtlas_Dic.TryGetValue(name, out refAtlas))
			{
				GameObject obj = Resources.Load("UI/Atlas/" + name, typeof(GameObject)) as GameObject;
				UIAtlas atlas = obj != null ? obj.GetComponent<UIAtlas>() : null;
				if (atlas == null)
					return null;
				refAtlas = new RefUIAtlas();
				refAtlas.atlas = atlas;
				m_UIAtlas_Dic.Add(name, refAtlas);
			}
			return refAtlas;
		}

		public void UnLoadUIAtlas(string name)
		{
			m_UIAtlas_Dic.Remove(name);
		}

		public RefUIFont GetUIFont(string name)
		{
			RefUIFont refFont;
			if (!m_UIFont_Dic.TryGetValue(name, out refFont))
			{
				GameObject obj = Resources.Load("UI/Font/" + name, typeof(GameObject)) as GameObject;
				UIFont font = obj != null ? obj.GetComponent<UIFont>() : null;
				if (font == null)
					return null;
				refFont = new RefUIFont();
				refFont.font = font;
				m_UIFont_Dic.Add(name, refFont);
			}
			return refFont;
		}

		public void UnLoadUIFont(string name)
		{
			m_UIFont_Dic.Remove(name);
		}

		public RefUIAnimationClip GetUIAnimationClip(string name)
		{
			RefUIAnimationClip refClip;
			if (!m_UIClip_Dic.TryGetValue(name, out refClip))
			{
				AnimationClip clip = Resources.Load("UI/Anim/" + name) as AnimationClip;
				if (clip == null)
					return null;
				refClip = new RefUIAnimationClip();
				refClip.clip = clip;
				m_UIClip_Dic.Add(name, refClip);
			}
			return refClip;
		}
	

		/// <summary>Lua Log(text): writes the text to the game's log.</summary>
		[AOT.MonoPInvokeCallback(typeof(Game.lua.lua_CFunction))]
		private static int Lua_Log(System.IntPtr L)
		{
			CLogger.Log(KeraLua.Lua.FromIntPtr(L).ToString(1));
			return 0;
		}
	}
}
