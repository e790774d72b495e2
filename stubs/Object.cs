// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, Transform, RectTransform):
// a hierarchy of GameObjects with components, activation, lookups, and Unity's "destroyed object == null".
// Positions ignore rotation and scale: position = parent.position + localPosition.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";

		public virtual string name { get { return _name; } set { _name = value ?? ""; } }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.MarkDontDestroy(target); }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null, bNull = (object)b == null;
			if (aNull && bNull) return true;
			if (bNull) return !Alive(a);
			if (aNull) return !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object other)
		{
			if (other == null) return !Alive(this);
			Object o = other as Object;
			return (object)o != null && this == o;
		}
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		internal bool dontDestroy;
		internal long serial;
		internal int monoCount;

		/// <summary>
		/// A public field with no range check, unlike Unity, whose layer setter rejects values
		/// outside 0 to 31 with an error.
		/// </summary>
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			_transform._go = this;
			components.Add(_transform);
			Engine.Register(this);
		}
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !_activeSelf) return false;
				Transform p = _transform._parent;
				return (object)p == null || p._go.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value || destroyed) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (was == now) return;
			if (now) Engine.Activated(this); else Engine.Deactivated(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return _transform;
			if (type == typeof(RectTransform)) return MakeRectTransform();
			if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || typeof(Canvas).IsAssignableFrom(type)) MakeRectTransform();
			Component c = (Component)Activator.CreateInstance(type, true);
			c._go = this;
			components.Add(c);
			if (c is MonoBehaviour) monoCount++;
			Engine.ComponentAdded(c);
			return c;
		}

		// Swaps the plain Transform for a RectTransform, keeping place, parent and children.
		RectTransform MakeRectTransform()
		{
			RectTransform existing = _transform as RectTransform;
			if ((object)existing != null) return existing;
			Transform old = _transform;
			RectTransform rt = new RectTransform();
			rt._go = this;
			rt._localPosition = old._localPosition;
			rt.localScale = old.localScale;
			rt.rotation = old.rotation;
			rt._parent = old._parent;
			if ((object)old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
			rt.children.AddRange(old.children);
			foreach (Transform child in rt.children) child._parent = rt;
			old.children.Clear();
			old.destroyed = true;
			components[components.IndexOf(old)] = rt;
			_transform = rt;
			return rt;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components) if (c is T t) found.Add(t);
			return found.ToArray();
		}

		// Self first (even if inactive), then children active in the hierarchy, depth-first.
		public T GetComponentInChildren<T>()
		{
			// Unity returns a component only if it is on an active GameObject, so there an
			// inactive object yields nothing from itself either, while here its own components are
			// still returned.
			foreach (Component c in components) if (c is T t) return t;
			foreach (Transform child in _transform.children)
			{
				if (!child._go.activeInHierarchy) continue;
				T t = child._go.GetComponentInChildren<T>();
				if (t != null) return t;
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		/// <summary>
		/// This stub always adds the starting object's own components, even when it is inactive,
		/// and skips only inactive descendants. Unity's GetComponentsInChildren without
		/// includeInactive leaves out every inactive object, the one it is called on included.
		/// </summary>
		void Collect<T>(List<T> found)
		{
			foreach (Component c in components) if (c is T t) found.Add(t);
			foreach (Transform child in _transform.children)
				if (child._go.activeInHierarchy) child._go.Collect(found);
		}

		public static GameObject Find(string name) { return Engine.FindPath(name, false); }
	}

	public class Component : Object
	{
		internal GameObject _go;

		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return (object)_go == null ? null : _go._transform; } }
		public override string name { get { return (object)_go == null ? "" : _go.name; } set { if ((object)_go != null) _go.name = value; } }

		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return _go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return _go.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && !destroyed && (object)_go != null && _go.activeInHierarchy; } }
	}

	public class Transform : Component
	{
		internal Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 _localPosition;

		internal Transform() { }

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 position
		{
			get { return (object)_parent == null ? _localPosition : _parent.position + _localPosition; }
			set { _localPosition = (object)_parent == null ? value : value - _parent.position; }
		}
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if ((object)parent != null && parent.destroyed) parent = null;
			for (Transform p = parent; (object)p != null; p = p._parent)
				if (ReferenceEquals(p, this)) { Debug.LogError("Cannot make " + name + " a child of itself or of its own child"); return; }
			Vector3 world = position;
			bool was = _go.activeInHierarchy;
			if ((object)_parent != null) _parent.children.Remove(this);
			_parent = parent;
			if ((object)parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
			bool now = _go.activeInHierarchy;
			if (was != now) { if (now) Engine.Activated(_go); else Engine.Deactivated(_go); }
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		// A child by name, or a "a/b" path below this transform; inactive children included.
		public Transform Find(string name)
		{
			GameObject go = Engine.FindBelow(this, name.Split('/'), 0, true);
			return (object)go == null ? null : go._transform;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		internal Vector3 ScaleProduct()
		{
			Vector3 s = localScale;
			for (Transform p = _parent; (object)p != null; p = p._parent)
				s = new Vector3(s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
			return s;
		}
	}

	// Pivot fixed at the centre; rect is sized by sizeDelta.
	public sealed class RectTransform : Transform
	{
		internal RectTransform() { }

		public Vector2 sizeDelta { get; set; }
		public Vector2 anchoredPosition { get; set; }
		/// <summary>
		/// These anchors are stored but used neither by rect nor by offsetMin. In Unity, anchors
		/// that are spread apart add that share of the parent's size to sizeDelta when it works out
		/// the rect.
		/// </summary>
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

		public Rect rect { get { return new Rect(-sizeDelta.x * 0.5f, -sizeDelta.y * 0.5f, sizeDelta.x, sizeDelta.y); } }

		public Vector2 offsetMin
		{
			get { return anchoredPosition - sizeDelta * 0.5f; }
			set
			{
				Vector2 max = anchoredPosition + sizeDelta * 0.5f;
				sizeDelta = max - value;
				anchoredPosition = value + sizeDelta * 0.5f;
			}
		}
	}
}
