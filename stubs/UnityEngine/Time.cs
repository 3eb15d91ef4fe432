// Stand-in for UnityEngine.Time, Input and Screen: the clock advanced by Engine's frame loop (1/30 s of
// unscaled time a frame), and the mouse state that the host or a test sets.
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static float s_LevelLoadTime;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }

		internal static void Advance()
		{
			unscaledDeltaTime = Engine.FrameTime;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime;
			unscaledTime += unscaledDeltaTime;
			realtimeSinceStartup += unscaledDeltaTime;
			if (timeScale > 0f) fixedTime += fixedDeltaTime;
			frameCount++;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = realtimeSinceStartup = fixedTime = s_LevelLoadTime = 0f;
			timeScale = 1f; fixedDeltaTime = Engine.FrameTime; frameCount = 0;
		}
	}

	public static class Input
	{
		static bool s_Held, s_PendingDown, s_PendingUp, s_Down, s_Up;
		public static Vector3 mousePosition { get; private set; }

		/// <summary>Mouse button 0 goes down at x,y for the next frame (set by the host or a test).</summary>
		public static void Press(float x, float y) { Press(x, y, 0); }
		/// <summary>Mouse button 0 goes up at x,y for the next frame.</summary>
		public static void Release(float x, float y) { mousePosition = new Vector3(x, y, 0f); s_PendingUp = true; }
		/// <summary>Moves the mouse while held.</summary>
		public static void Move(float x, float y) { mousePosition = new Vector3(x, y, 0f); }

		public static bool GetMouseButtonDown(int button) { return button == s_Button && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == s_Button && s_Up; }
		public static bool GetMouseButton(int button) { return button == s_Button && (s_Held || s_Up); }
		public static int touchCount { get { return 0; } }
		public static bool anyKeyDown { get { return s_Down; } }
		public static bool GetKeyDown(KeyCode key) { return false; }

		internal static void BeginFrame()
		{
			if (s_PendingDown) { s_Down = s_Held = true; s_PendingDown = false; }
			else if (s_PendingUp) { s_Up = true; s_Held = false; s_PendingUp = false; }
		}
		internal static void EndFrame() { s_Down = s_Up = false; }
		internal static void Reset() { s_Held = s_PendingDown = s_PendingUp = s_Down = s_Up = false; mousePosition = Vector3.zero; s_Button = 0; }

		static int s_Button;
		/// <summary>That mouse button (0 left, 1 right, 2 middle) goes down at x,y for the next frame; Release lets it up.</summary>
		public static void Press(float x, float y, int button) { s_Button = button; mousePosition = new Vector3(x, y, 0f); s_PendingDown = true; }
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, Return = 13 }

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
