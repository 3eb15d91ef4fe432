using System;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace Game
{
	// KeraLua's Lua, not the game's namespace Lua.
	using Lua = KeraLua.Lua;

	/// <summary>
	/// A Lua 5.4 state (KeraLua). The static members act on a state by its pointer L. The instance
	/// PushArg/CallFunc pair counts the pushed values and passes them all to the called function.
	/// </summary>
	public class LuaState
	{
		private Lua m_Lua;
		private int m_iArgCount = 0;
		// Lua holds only a pointer to each registered function, so the delegates are kept here.
		private List<LuaFunction> m_Functions = new List<LuaFunction>();

		public IntPtr L
		{
			get { return m_Lua.Handle; }
		}

		public LuaState()
		{
			m_Lua = new Lua();
			m_Lua.Encoding = Encoding.UTF8;
		}

		/// <summary>
		/// Runs a chunk of Lua; an error is logged.
		/// </summary>
		public void DoString(string chunk)
		{
			if (m_Lua.DoString(chunk))
			{
				CLogger.LogError(m_Lua.ToString(-1));
				m_Lua.Pop(1);
			}
		}

		/// <summary>
		/// Makes fn the Lua global function name.
		/// </summary>
		public void Register(string name, Game.lua.lua_CFunction fn)
		{
			LuaFunction function = new LuaFunction(fn);
			m_Functions.Add(function);
			m_Lua.Register(name, function);
		}

		public LuaState GetLuaState()
		{
			return this;
		}

		public void PushArg(int value)
		{
			PushArg(value, L);
			m_iArgCount++;
		}

		public void PushArg(string value)
		{
			PushArg(value, L);
			m_iArgCount++;
		}

		/// <summary>
		/// Calls the global function with every value pushed since the last call and leaves
		/// nResults results on the stack.
		/// </summary>
		public void CallFunc(string name, int nResults)
		{
			int nArgs = m_iArgCount;
			m_iArgCount = 0;
			Call(name, L, nArgs, nResults);
		}

		public bool PopBoolean()
		{
			bool b = m_Lua.ToBoolean(-1);
			m_Lua.Pop(1);
			return b;
		}

		public static void PushArg(int value, IntPtr L)
		{
			Lua.FromIntPtr(L).PushInteger(value);
		}

		public static void PushArg(string value, IntPtr L)
		{
			Lua.FromIntPtr(L).PushString(value);
		}

		/// <summary>
		/// Calls the global function with the nArgs values on top of the stack; no results are kept.
		/// </summary>
		public static void CallFunc(string name, IntPtr L, int nArgs)
		{
			Call(name, L, nArgs, 0);
		}

		/// <summary>
		/// A Lua error is logged and nResults nils stand in for the results.
		/// </summary>
		private static void Call(string name, IntPtr L, int nArgs, int nResults)
		{
			Lua state = Lua.FromIntPtr(L);
			state.GetGlobal(name);
			state.Insert(-nArgs - 1);
			if (state.PCall(nArgs, nResults, 0) != LuaStatus.OK)
			{
				CLogger.LogError(name + ": " + state.ToString(-1));
				state.Pop(1);
				for (int i = 0; i < nResults; i++)
					state.PushNil();
			}
		}
	}
}
