// Stand-in for the Lean Touch input library (namespace Lean: LeanTouch, LeanFinger). Fingers are put down, moved
// and lifted by driver calls (SimulateDown/Move/Up, not Lean's); the finger events are sent while an active,
// enabled LeanTouch component (the pump) is in the scene. A finger's delta is its movement since the end of the
// last frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public int Index;
		public float Age;
		public bool Tap;
		public bool StartedOverGui;
		public Vector2 ScreenPosition;
		public Vector2 LastScreenPosition;
		internal float travelled;

		public bool IsOverGui { get { return false; } }
		public Vector2 DeltaScreenPosition { get { return ScreenPosition - LastScreenPosition; } }

		public Ray GetRay(Camera camera = null)
		{
			if ((object)camera == null || !camera) camera = Camera.main;
			if ((object)camera == null) { Debug.LogError("LeanFinger.GetRay: no camera in the scene"); return new Ray(); }
			return camera.ScreenPointToRay(ScreenPosition);
		}

		// Snapshots (the finger's recorded path) are not kept here, so there is nothing to clear.
		public void ClearSnapshots(int count = -1) { }
	}

	public class LeanTouch : MonoBehaviour
	{
		public static List<LeanFinger> Fingers = new List<LeanFinger>();

		public static event Action<LeanFinger> OnFingerDown;
		public static event Action<LeanFinger> OnFingerUp;
		public static event Action<LeanFinger> OnFingerTap;

		const float TapMaxTravel = 10f, TapMaxAge = 0.5f;

		// Moves the transform in world x/z by a screen delta, through the given (or main) camera; y is kept.
		public static void MoveObject(Transform transform, Vector2 screenDelta, Camera camera = null)
		{
			if ((object)transform == null) return;
			if ((object)camera == null || !camera) camera = Camera.main;
			if ((object)camera == null) return;
			float k = camera.WorldPerPixel();
			transform.position = transform.position + new Vector3(screenDelta.x * k, 0, screenDelta.y * k);
		}

		// ---- driver calls

		public static LeanFinger SimulateDown(Vector2 screenPosition)
		{
			int index = 0;
			while (Fingers.Exists(f => f.Index == index)) index++;
			LeanFinger finger = new LeanFinger { Index = index, ScreenPosition = screenPosition, LastScreenPosition = screenPosition };
			Fingers.Add(finger);
			Send(OnFingerDown, finger);
			return finger;
		}

		public static void SimulateMove(LeanFinger finger, Vector2 screenPosition)
		{
			if (finger == null || !Fingers.Contains(finger)) return;
			finger.travelled += (screenPosition - finger.ScreenPosition).magnitude;
			finger.ScreenPosition = screenPosition;
		}

		// Sends OnFingerUp, then OnFingerTap if the finger moved under 10 px in all and was down under 0.5 s.
		public static void SimulateUp(LeanFinger finger)
		{
			if (finger == null || !Fingers.Contains(finger)) return;
			Send(OnFingerUp, finger);
			if (finger.travelled < TapMaxTravel && finger.Age < TapMaxAge)
			{
				finger.Tap = true;
				Send(OnFingerTap, finger);
			}
			Fingers.Remove(finger);
		}

		static void Send(Action<LeanFinger> handlers, LeanFinger finger)
		{
			if (handlers == null || !PumpPresent()) return;
			try { handlers(finger); }
			catch (Exception e) { Debug.LogException(e); }
		}

		static bool PumpPresent()
		{
			foreach (GameObject go in Engine.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
					if (c is LeanTouch lt && lt.enabled) return true;
			}
			return false;
		}

		internal static void EndFrame()
		{
			foreach (LeanFinger f in Fingers)
			{
				f.LastScreenPosition = f.ScreenPosition;
				f.Age += Time.deltaTime;
				f.Tap = false;
			}
		}

		internal static void ResetAll()
		{
			Fingers.Clear();
			OnFingerDown = null;
			OnFingerUp = null;
			OnFingerTap = null;
		}
	}
}
