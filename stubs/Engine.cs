// Stand-in for the Unity player's inner loop: the object registry, message dispatch by name (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnMouseUp), activation, destruction, coroutine scheduling and scene
// loading. Internal; the host and tests drive it through EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static long serial;
		internal static bool building, loading, inFrame;
		internal static int frame;
		internal static double time;
		/// <summary>
		/// A fixed sixtieth of a second every frame in this stub, unlike Unity, where
		/// Time.deltaTime is the measured length of the last frame.
		/// </summary>
		internal const float deltaTime = 1f / 60f;
		internal static string activeScene = "";
		internal static string pendingScene;
		internal static bool quitRequested;
		static bool startPending;
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		internal static Action<string> sink = Console.WriteLine;

		// ---- logging

		internal static void Write(string line)
		{
			Action<string> s = sink;
			if (s != null) s(line);
		}

		internal static string Describe(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string where = "";
			if (e.StackTrace != null)
			{
				string first = e.StackTrace.Split('\n')[0].Trim();
				if (first.Length > 0) where = " [" + first + "]";
			}
			return e.GetType().Name + ": " + e.Message.Replace("\r", "").Replace('\n', ' ') + where;
		}

		// ---- registry

		internal static void Register(GameObject go)
		{
			go.serial = ++serial;
			objects.Add(go);
		}

		internal static GameObject[] Snapshot() { return objects.ToArray(); }

		static void Compact() { objects.RemoveAll(o => o.destroyed); }

		internal static GameObject[] Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in objects) if (!go.destroyed && (object)go._transform._parent == null) roots.Add(go);
			return roots.ToArray();
		}

		// By name anywhere (creation order), or by "a/b/c" path from a root object.
		internal static GameObject FindPath(string path, bool includeInactive)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			if (parts.Length == 1 && !rooted)
			{
				foreach (GameObject go in objects)
					if (!go.destroyed && go.name == parts[0] && (includeInactive || go.activeInHierarchy)) return go;
				return null;
			}
			foreach (GameObject go in objects)
			{
				if (go.destroyed || (object)go._transform._parent != null || go.name != parts[0]) continue;
				if (!includeInactive && !go._activeSelf) continue;
				GameObject found = FindBelow(go._transform, parts, 1, includeInactive);
				if ((object)found != null) return found;
			}
			return null;
		}

		internal static GameObject FindBelow(Transform t, string[] parts, int index, bool includeInactive)
		{
			if (index == parts.Length) return t._go;
			foreach (Transform child in t.children)
			{
				if (child._go.name != parts[index] || (!includeInactive && !child._go._activeSelf)) continue;
				GameObject found = FindBelow(child, parts, index + 1, includeInactive);
				if ((object)found != null) return found;
			}
			return null;
		}

		// ---- messages

		sealed class Messages { public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnMouseUp; }
		static readonly Dictionary<Type, Messages> messageCache = new Dictionary<Type, Messages>();

		static Messages MessagesOf(Type type)
		{
			Messages m;
			if (messageCache.TryGetValue(type, out m)) return m;
			m = new Messages
			{
				Awake = FindMessage(type, "Awake"), OnEnable = FindMessage(type, "OnEnable"), Start = FindMessage(type, "Start"),
				Update = FindMessage(type, "Update"), LateUpdate = FindMessage(type, "LateUpdate"),
				OnDisable = FindMessage(type, "OnDisable"), OnMouseUp = FindMessage(type, "OnMouseUp"),
			};
			messageCache[type] = m;
			return m;
		}

		// The most derived declaration wins, whatever its accessibility.
		static MethodInfo FindMessage(Type type, string name)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == 0 && !mi.IsGenericMethodDefinition) return mi;
			return null;
		}

		static bool Send(MonoBehaviour mb, MethodInfo m)
		{
			if (m == null) return false;
			try
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			}
			catch (Exception e) { Debug.LogError(Describe(e)); }
			return true;
		}

		internal static int SendMouseUp(GameObject go)
		{
			if ((object)go == null || !go.activeInHierarchy) return 0;
			int n = 0;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && go.activeInHierarchy && Send(mb, MessagesOf(mb.GetType()).OnMouseUp)) n++;
			return n;
		}

		// ---- activation

		static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, MessagesOf(mb.GetType()).Awake);
			}
			if (mb.destroyed || !mb._go.activeInHierarchy) return;
			if (mb.enabled && !mb.enabledCalled)
			{
				mb.enabledCalled = true;
				startPending = true;
				Send(mb, MessagesOf(mb.GetType()).OnEnable);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb && !building && c._go.activeInHierarchy) AwakeAndEnable(mb);
		}

		internal static void Activated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.destroyed && (mb.awoken || !building)) AwakeAndEnable(mb);
			}
			foreach (Transform child in go._transform.children.ToArray())
				if (go.activeInHierarchy && child._go.activeInHierarchy) Activated(child._go);
		}

		internal static void Deactivated(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb == null || mb.destroyed) continue;
				StopAll(mb);
				if (mb.enabledCalled)
				{
					mb.enabledCalled = false;
					Send(mb, MessagesOf(mb.GetType()).OnDisable);
				}
			}
			foreach (Transform child in go._transform.children.ToArray())
				if (child._go._activeSelf && !child._go.destroyed) Deactivated(child._go);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb.destroyed || (object)mb._go == null) return;
			if (mb.enabled)
			{
				if (mb.awoken && !mb.enabledCalled && mb._go.activeInHierarchy)
				{
					mb.enabledCalled = true;
					startPending = true;
					Send(mb, MessagesOf(mb.GetType()).OnEnable);
				}
			}
			else if (mb.enabledCalled)
			{
				mb.enabledCalled = false;
				Send(mb, MessagesOf(mb.GetType()).OnDisable);
			}
		}

		// ---- destruction

		internal static void QueueDestroy(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivated(go);
				if (go.destroyed) return;
				Transform parent = go._transform._parent;
				DestroyTree(go);
				if ((object)parent != null) parent.children.Remove(go._transform);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopAll(mb);
					if (mb.enabledCalled)
					{
						mb.enabledCalled = false;
						Send(mb, MessagesOf(mb.GetType()).OnDisable);
					}
				}
				if ((object)c._go != null && c._go.components.Remove(c) && c is MonoBehaviour) c._go.monoCount--;
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go._transform.children.ToArray()) DestroyTree(child._go);
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb) StopAll(mb);
				c.destroyed = true;
			}
			go.destroyed = true;
		}

		static void ProcessDestroyQueue()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		internal static void MarkDontDestroy(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component c) go = c._go;
			if ((object)go == null || go.destroyed) return;
			Transform t = go._transform;
			while ((object)t._parent != null) t = t._parent;
			t._go.dontDestroy = true;
		}

		// ---- coroutines

		internal static void InactiveCoroutineError(MonoBehaviour mb)
		{
			Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (owner.destroyed || (object)owner._go == null || !owner._go.activeInHierarchy) { InactiveCoroutineError(owner); return null; }
			Coroutine c = new Coroutine { owner = owner, root = routine, methodName = methodName, lastRunFrame = frame };
			c.stack.Add(routine);
			c.suspended.Add(false);
			owner.running.Add(c);
			coroutines.Add(c);
			RunStep(c);
			return c;
		}

		static void Finish(Coroutine c)
		{
			if (c.done) return;
			c.done = true;
			c.owner.running.Remove(c);
			coroutines.Remove(c);
		}

		internal static void StopCoroutine(Coroutine c) { Finish(c); }

		static void StopAll(MonoBehaviour mb)
		{
			foreach (Coroutine c in mb.running.ToArray()) Finish(c);
		}

		static void WaitNextFrame(Coroutine c)
		{
			c.waitFrame = frame;
			c.waitUntil = 0;
			c.waitFor = null;
			for (int i = 0; i < c.suspended.Count; i++) c.suspended[i] = true;
		}

		// Runs the coroutine up to its next yield. Nested enumerators run as sub-coroutines; one that finishes
		// after having waited hands straight back to its parent, one that never waited costs its parent a frame.
		static void RunStep(Coroutine c)
		{
			c.lastRunFrame = frame;
			while (!c.done)
			{
				int top = c.stack.Count - 1;
				IEnumerator e = c.stack[top];
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex)
				{
					Debug.LogError(Describe(ex));
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!moved)
				{
					bool waited = c.suspended[top];
					c.stack.RemoveAt(top);
					c.suspended.RemoveAt(top);
					if (c.stack.Count == 0) { Finish(c); return; }
					if (waited) continue;
					WaitNextFrame(c);
					return;
				}
				object y = e.Current;
				if (y is IEnumerator nested)
				{
					c.stack.Add(nested);
					c.suspended.Add(false);
					continue;
				}
				WaitNextFrame(c);
				if (y is WaitForSeconds w) c.waitUntil = time + w.seconds;
				else if (y is Coroutine other && !other.done) c.waitFor = other;
				return;
			}
		}

		static bool Ready(Coroutine c)
		{
			if (c.done || c.lastRunFrame == frame) return false;
			if ((object)c.waitFor != null) return c.waitFor.done;
			return frame > c.waitFrame && time + 1e-9 >= c.waitUntil;
		}

		static void CoroutinePass()
		{
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (!Ready(c)) continue;
					RunStep(c);
					progress = true;
				}
			}
		}

		// ---- deferred callbacks (store answers arrive on a later frame)

		internal static void Later(Action a) { later.Add(new KeyValuePair<int, Action>(frame, a)); }

		static void RunLater()
		{
			List<Action> due = new List<Action>();
			later.RemoveAll(p => { if (p.Key >= frame) return false; due.Add(p.Value); return true; });
			foreach (Action a in due)
			{
				try { a(); } catch (Exception e) { Debug.LogError(Describe(e)); }
			}
		}

		// ---- frame

		internal static void Step()
		{
			if (inFrame || loading) throw new InvalidOperationException("EngineLoop.Step called from inside a frame or a scene load");
			frame++;
			inFrame = true;
			try
			{
				StartPass();
				RunLater();
				UpdatePass(false);
				CoroutinePass();
				UpdatePass(true);
				Lean.LeanTouch.EndFrame();
				ProcessDestroyQueue();
			}
			finally { inFrame = false; }
			if (pendingScene != null)
			{
				string next = pendingScene;
				pendingScene = null;
				LoadNow(next);
			}
			Compact();
			PlayerPrefs.Flush();
			// Game time is the frame count over 60 in this stub, so a 0.5 second WaitForSeconds
			// resumes exactly 30 frames later, unlike Unity, where time follows the real clock.
			time = frame * (1.0 / 60.0);
		}

		static void StartPass()
		{
			for (int guard = 0; guard < 100 && startPending; guard++)
			{
				startPending = false;
				foreach (GameObject go in Snapshot())
				{
					if (go.monoCount == 0 || !go.activeInHierarchy) continue;
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if ((object)mb == null || mb.destroyed || !mb.awoken || mb.started || !mb.enabled || !go.activeInHierarchy) continue;
						mb.started = true;
						Send(mb, MessagesOf(mb.GetType()).Start);
					}
				}
			}
		}

		static void UpdatePass(bool late)
		{
			foreach (GameObject go in Snapshot())
			{
				if (go.monoCount == 0 || !go.activeInHierarchy) continue;
				List<Component> list = go.components;
				for (int i = 0; i < list.Count; i++)
				{
					MonoBehaviour mb = list[i] as MonoBehaviour;
					if ((object)mb == null || mb.destroyed || !mb.started || !mb.enabled) continue;
					if (!go.activeInHierarchy) break;
					if (!mb.callsBound)
					{
						Messages m = MessagesOf(mb.GetType());
						mb.updateCall = Bind(mb, m.Update);
						mb.lateUpdateCall = Bind(mb, m.LateUpdate);
						mb.callsBound = true;
					}
					Action call = late ? mb.lateUpdateCall : mb.updateCall;
					if (call == null) continue;
					try { call(); }
					catch (Exception e) { Debug.LogError(Describe(e)); }
				}
			}
		}

		static Action Bind(MonoBehaviour mb, MethodInfo m)
		{
			if (m == null) return null;
			if (m.ReturnType == typeof(void)) return (Action)m.CreateDelegate(typeof(Action), mb);
			return () =>
			{
				object result = m.Invoke(mb, null);
				if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
			};
		}

		// ---- scenes

		internal static void LoadNow(string name)
		{
			loading = true;
			try
			{
				while (name != null)
				{
					pendingScene = null;
					Action builder = SceneManager.BuilderFor(name);
					foreach (GameObject go in Snapshot())
						if (!go.destroyed && (object)go._transform._parent == null && !go.dontDestroy) DestroyNow(go);
					destroyQueue.RemoveAll(o => o.destroyed);
					Compact();
					activeScene = name;
					building = true;
					try { if (builder != null) builder(); }
					catch (Exception e) { Debug.LogError(Describe(e)); }
					finally { building = false; }
					foreach (GameObject go in Snapshot())
						foreach (Component c in go.components.ToArray())
						{
							if (!go.activeInHierarchy) break;
							if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken)
							{
								mb.awoken = true;
								Send(mb, MessagesOf(mb.GetType()).Awake);
							}
						}
					// Every Awake of the load has run before any OnEnable here, whereas Unity
					// calls each script's OnEnable right after that script's own Awake.
					foreach (GameObject go in Snapshot())
						foreach (Component c in go.components.ToArray())
						{
							if (!go.activeInHierarchy) break;
							if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && mb.enabled && !mb.enabledCalled)
							{
								mb.enabledCalled = true;
								startPending = true;
								Send(mb, MessagesOf(mb.GetType()).OnEnable);
							}
						}
					name = pendingScene;
				}
			}
			finally { loading = false; pendingScene = null; }
		}

		internal static void RequestLoad(string name)
		{
			if (inFrame || loading) pendingScene = name;
			else LoadNow(name);
		}

		internal static void Reset()
		{
			building = false;
			foreach (GameObject go in Snapshot())
				if (!go.destroyed && (object)go._transform._parent == null) DestroyNow(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			later.Clear();
			pendingScene = null;
			loading = inFrame = false;
			frame = 0;
			time = 0;
			activeScene = "";
			quitRequested = false;
			Lean.LeanTouch.ResetAll();
			Purchasing.StoreTestHooks.Clear();
			startPending = false;
			PlayerPrefs.Reload();
		}
	}
}
