// Stand-in for the Unity player itself: the driver API (not Unity's) that the host program and the tests use
// to run frames, reset the engine, look objects up (inactive ones too), set the screen and capture the log.
using System;

namespace UnityEngine
{
	public static class EngineLoop
	{
		// Where Debug.Log and friends write their lines (default: standard output).
		public static Action<string> LogSink { get { return Engine.sink; } set { Engine.sink = value; } }

		// One frame: pending Start calls, store answers, Update, coroutine resumes, LateUpdate, finger
		// snapshots, end-of-frame destroys, a pending scene load, PlayerPrefs flush, then Time advances 1/60 s.
		public static void Step() { Engine.Step(); }

		// Runs frames for that much virtual time (at least one frame for a positive time).
		public static void RunFor(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-4);
			for (int i = 0; i < frames; i++) Engine.Step();
		}

		// Destroys every object (DontDestroyOnLoad ones too), drops coroutines, fingers, Lean listeners, pending
		// loads and the store test hook, sets Time and the frame count to 0, clears the Quit flag and reloads
		// PlayerPrefs from its file ($PLAYERPREFS_FILE read again; changes not yet written are dropped). Scene
		// registrations, the screen, the platform, Random and the log sink are kept.
		public static void Reset() { Engine.Reset(); }

		public static int FrameCount { get { return Engine.frame; } }

		// Root objects in creation order, inactive and DontDestroyOnLoad ones included.
		public static GameObject[] Roots() { return Engine.Roots(); }

		// Like GameObject.Find (a name anywhere, or a "a/b/c" path from a root), but inactive objects count too.
		public static GameObject FindAny(string path) { return Engine.FindPath(path, true); }

		public static bool IsDontDestroyOnLoad(GameObject go) { return (object)go != null && go.dontDestroy; }

		// True once Application.Quit has been called.
		public static bool QuitRequested { get { return Engine.quitRequested; } }

		// Runs OnMouseUp on the object's enabled MonoBehaviours (if it is active); returns how many had one.
		public static int SendMouseUp(GameObject go) { return Engine.SendMouseUp(go); }

		public static void SetScreen(int width, int height, float dpi)
		{
			Screen.w = width;
			Screen.h = height;
			Screen.d = dpi;
		}
	}
}
