namespace Game
{
	/// <summary>
	/// Lua C API types of the game's Lua binding.
	/// </summary>
	public class lua
	{
		/// <summary>
		/// A C function that Lua calls: it reads its arguments from the stack of L and returns
		/// the number of results it pushed.
		/// </summary>
		public delegate int lua_CFunction(System.IntPtr L);
	}
}
