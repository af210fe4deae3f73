// Stands in for UnityEngine.Application (scene loads at the end of the frame, Quit, platform), RuntimePlatform and Debug.
using System;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public static class Application
	{
		internal static RuntimePlatform s_Platform = RuntimePlatform.WindowsPlayer;

		public static RuntimePlatform platform { get { return s_Platform; } }

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(name);
		}

		public static void Quit()
		{
			Engine.RequestQuit();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Engine.Err.WriteLine(message == null ? "Null" : message.ToString()); }

		// scene-view line: nothing to draw
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
