// Stand-in for UnityEngine's runtime services (Debug, Time, Screen, Application, RuntimePlatform, Input, Touch):
// the log goes to EngineLoop.LogSink, time is virtual (1/60 s a frame), the screen is what the host sets
// (default a 2048 x 1536 tablet at 264 dpi), touches are the simulated Lean fingers.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Engine.Write(Text(message)); }
		public static void LogWarning(object message) { Engine.Write("[warning] " + Text(message)); }
		public static void LogError(object message) { Engine.Write("[error] " + Text(message)); }
		public static void LogException(Exception exception) { LogError(Engine.Describe(exception)); }
		public static void Break() { }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class Time
	{
		public static float time { get { return (float)Engine.time; } }
		public static float deltaTime { get { return Engine.deltaTime; } }
		public static int frameCount { get { return Engine.frame; } }
	}

	public static class Screen
	{
		internal static int w = 2048, h = 1536;
		internal static float d = 264f;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static float dpi { get { return d; } }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13,
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void Quit()
		{
			Engine.quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
	}

	public static class Input
	{
		public static int touchCount { get { return Lean.LeanTouch.Fingers.Count; } }

		public static Touch GetTouch(int index)
		{
			Lean.LeanFinger f = Lean.LeanTouch.Fingers[index];
			return new Touch { fingerId = f.Index, position = f.ScreenPosition, deltaPosition = f.DeltaScreenPosition };
		}
	}
}
