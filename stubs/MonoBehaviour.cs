// Stand-in for UnityEngine's MonoBehaviour and coroutines (Coroutine, YieldInstruction, WaitForSeconds):
// message state per script and coroutines driven by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started, callsBound;
		internal Action updateCall, lateUpdateCall;
		internal readonly List<Coroutine> running = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = null;
			for (Type t = GetType(); t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == methodName && mi.GetParameters().Length == 0 && typeof(IEnumerator).IsAssignableFrom(mi.ReturnType)) { m = mi; break; }
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			if (!gameObject.activeInHierarchy) { Engine.InactiveCoroutineError(this); return null; }
			IEnumerator routine;
			try { routine = (IEnumerator)m.Invoke(this, null); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
			return Engine.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in running.ToArray()) if (c.methodName == methodName) Engine.StopCoroutine(c);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if ((object)routine != null && ReferenceEquals(routine.owner, this)) Engine.StopCoroutine(routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in running.ToArray()) if (ReferenceEquals(c.root, routine)) Engine.StopCoroutine(c);
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in running.ToArray()) Engine.StopCoroutine(c);
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		// Enumerators being run, innermost last; flag = has suspended since it was pushed.
		internal readonly List<IEnumerator> stack = new List<IEnumerator>();
		internal readonly List<bool> suspended = new List<bool>();
		internal bool done;
		internal int lastRunFrame;
		// What it waits for: the frame after waitFrame, and the time waitUntil, or another coroutine.
		internal int waitFrame;
		internal double waitUntil;
		internal Coroutine waitFor;

		internal Coroutine() { }
	}
}
