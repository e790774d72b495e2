// The console player: turns typed commands into clicks, taps and drags on the stand-in engine
// and prints what is on screen. The tests drive the game through the same methods.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Lean;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every public command method returns a one-line message instead of throwing on a bad path or
/// state. After acting, it advances the engine by at least one Frame, so the game has reacted
/// before the next command reads the screen.
/// </summary>
public class HostSession
{
	const float Frame = 1f / 60f;

	/// <summary>
	/// Sets up the screen and random seed, registers the scenes and loads the first one.
	/// </summary>
	public HostSession(string scene = "SplashIntro", bool phone = false, int? seed = null)
	{
		EngineLoop.Reset();
		// A phone session gets the smaller screen and any other session the larger one; touch
		// positions and Touchable's off-screen check use this size.
		if (phone)
			EngineLoop.SetScreen(1334, 750, 326);
		else
			EngineLoop.SetScreen(2048, 1536, 264);
		// With a seed the engine's random draws repeat from run to run.
		if (seed.HasValue)
			UnityEngine.Random.InitState(seed.Value);
		// Scenes must be registered before HasScene can find the requested name; an unknown name
		// throws ArgumentException, which Program reports before exiting with code 2.
		GameScenes.RegisterAll();
		if (!SceneManager.HasScene(scene))
			throw new ArgumentException("Scene '" + scene + "' is not built here");
		SceneManager.LoadScene(scene);
		// Runs the engine a tenth of a second after loading so the scene has had frames to start
		// before the first command.
		Wait(0.1f);
	}

	/// <summary>
	/// Runs one typed command and returns what it printed.
	/// </summary>
	public string Run(string line)
	{
		// An empty or all-space line gives no words and prints nothing.
		string[] a = Split(line);
		if (a.Length == 0)
			return "";
		// Only a malformed number is turned into a message; any other exception leaves Run.
		try {
			switch (a[0]) {
				case "show": return Show(a.Length > 1 ? a[1] : null);
				// Need counts the command word too, so Need(a, 2) means one argument; it returns
				// the usage text or null, and ?? runs the command only on null.
				case "inspect": return Need(a, 2) ?? Inspect(a[1]);
				case "click": return Need(a, 2) ?? Click(a[1]);
				case "toggle": return Need(a, 2) ?? Toggle(a[1]);
				case "slide": return Need(a, 3) ?? Slide(a[1], F(a[2]));
				case "tap": return Need(a, 2) ?? Tap(a[1]);
				case "hold": return Need(a, 3) ?? Hold(a[1], F(a[2]));
				case "drag": return Need(a, 3) ?? Drag(a[1], a[2]);
				case "pan": return Need(a, 4) ?? Pan(a[1], F(a[2]), F(a[3]));
				case "pinch": return Need(a, 2) ?? Pinch(F(a[1]));
				case "wait": return Need(a, 2) ?? WaitCmd(F(a[1]));
				case "scene": return SceneManager.GetActiveScene().name;
				// The flag ends Program's read loop through QuitRequested, after "bye" is printed.
				case "quit": quit = true; return "bye";
				default: return "unknown command '" + a[0] + "'";
			}
		} catch (FormatException) {
			return "bad number in '" + line + "'";
		}
	}

	bool quit;
	public bool QuitRequested { get { return quit || EngineLoop.QuitRequested; } }

	static string Need(string[] a, int n)
	{
		// For example "pan Ball 10" has three words, fewer than 4, and gives "usage: pan needs 3
		// argument(s)".
		return a.Length < n ? "usage: " + a[0] + " needs " + (n - 1) + " argument(s)" : null;
	}

	static float F(string s)
	{
		// Invariant culture makes "0.5" parse the same on every machine; "abc" throws
		// FormatException, which Run catches.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Splits on spaces outside double quotes and drops the quotes, so click "Menu/Play Now" gives
	/// the words click and Menu/Play Now; runs of spaces give no empty words.
	/// </summary>
	static string[] Split(string line)
	{
		List<string> parts = new List<string>();
		StringBuilder cur = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line.Trim()) {
			// Marking a word as started on a quote keeps "" as an empty argument instead of
			// dropping it; an unclosed quote runs to the end of the line.
			if (c == '"') { quoted = !quoted; any = true; continue; }
			if (c == ' ' && !quoted) {
				if (any) parts.Add(cur.ToString());
				cur.Length = 0; any = false;
				continue;
			}
			cur.Append(c); any = true;
		}
		if (any) parts.Add(cur.ToString());
		return parts.ToArray();
	}

	// ---- time

	public void Wait(float seconds)
	{
		EngineLoop.RunFor(seconds);
	}

	string WaitCmd(float seconds)
	{
		Wait(seconds);
		return "waited " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
	}

	// ---- finding objects

	/// <summary>
	/// The object at a path, active or not; null when there is none.
	/// </summary>
	public GameObject Find(string path)
	{
		// Inactive objects are found too, so Missing can tell an absent object from an inactive
		// one.
		return EngineLoop.FindAny(path);
	}

	string Missing(string path, GameObject go)
	{
		if (go == null)
			return "no such object: " + path;
		if (!go.activeInHierarchy)
			return "object inactive: " + path;
		return null;
	}

	// ---- UI controls

	public string Click(string path)
	{
		GameObject go = Find(path);
		string why = Missing(path, go);
		if (why != null) return why;
		Button b = go.GetComponent<Button>();
		if (b == null || !b.enabled) return "not a button: " + path;
		if (!b.interactable) return "not interactable: " + path;
		// Listeners are called directly; no pointer events are sent.
		b.onClick.Invoke();
		Wait(Frame);
		return "clicked " + path;
	}

	public string Toggle(string path)
	{
		GameObject go = Find(path);
		string why = Missing(path, go);
		if (why != null) return why;
		Toggle t = go.GetComponent<Toggle>();
		if (t == null) return "not a toggle: " + path;
		if (!t.interactable) return "not interactable: " + path;
		// Setting isOn runs the toggle's value-changed listeners, which is how the game hears it.
		t.isOn = !t.isOn;
		Wait(Frame);
		return "toggled " + path + " to " + (t.isOn ? "on" : "off");
	}

	public string Slide(string path, float value)
	{
		GameObject go = Find(path);
		string why = Missing(path, go);
		if (why != null) return why;
		Slider s = go.GetComponent<Slider>();
		if (s == null) return "not a slider: " + path;
		if (!s.interactable) return "not interactable: " + path;
		s.value = value;
		Wait(Frame);
		// Prints the value the slider kept after clamping to its range: sliding a 0-to-1 slider to
		// 5 prints 1.
		return "slid " + path + " to " + s.value.ToString(CultureInfo.InvariantCulture);
	}

	// ---- touch input

	Vector2 ScreenPos(GameObject go)
	{
		// Uses the object's pivot, not the centre of its bounds; the depth is dropped.
		Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
		return new Vector2(p.x, p.y);
	}

	string Touchable(string path, out GameObject go)
	{
		go = Find(path);
		string why = Missing(path, go);
		if (why != null) return why;
		if (Camera.main == null) return "no camera in this scene";
		Vector2 pos = ScreenPos(go);
		// Edges count as on screen: x from 0 to Screen.width inclusive.
		if (pos.x < 0 || pos.y < 0 || pos.x > Screen.width || pos.y > Screen.height) return "object off screen: " + path;
		return null;
	}

	public string Tap(string path)
	{
		GameObject go;
		string why = Touchable(path, out go);
		if (why != null) return why;
		Vector2 pos = ScreenPos(go);
		LeanFinger f = LeanTouch.SimulateDown(pos);
		Wait(Frame);
		LeanTouch.SimulateUp(f);
		RaycastHit hit;
		string target = "nothing";
		// After the Lean tap, a 3D physics ray from the same point finds the nearest collider,
		// which may be another object than path, and sends it a mouse-up; its name is what the
		// message reports.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit, Mathf.Infinity, Physics.DefaultRaycastLayers)) {
			target = hit.collider.gameObject.name;
			EngineLoop.SendMouseUp(hit.collider.gameObject);
		}
		Wait(Frame);
		return "tapped " + path + " (hit " + target + ")";
	}

	public string Hold(string path, float seconds)
	{
		GameObject go;
		string why = Touchable(path, out go);
		if (why != null) return why;
		LeanFinger f = LeanTouch.SimulateDown(ScreenPos(go));
		Wait(seconds);
		LeanTouch.SimulateUp(f);
		Wait(Frame);
		return "held " + path + " for " + seconds.ToString(CultureInfo.InvariantCulture) + " s";
	}

	public string Drag(string path, string targetPath)
	{
		// target starts as null because ?? skips the second Touchable when the first fails, and
		// the compiler needs it assigned.
		GameObject go, target = null;
		string why = Touchable(path, out go) ?? Touchable(targetPath, out target);
		if (why != null) return why;
		Vector2 from = ScreenPos(go);
		Vector2 to = ScreenPos(target);
		Move(from, to);
		return "dragged " + path + " to " + targetPath;
	}

	public string Pan(string path, float dx, float dy)
	{
		GameObject go;
		string why = Touchable(path, out go);
		if (why != null) return why;
		Vector2 from = ScreenPos(go);
		// dx and dy are screen pixels; the end point is not checked against the screen.
		Move(from, from + new Vector2(dx, dy));
		return "panned " + path + " by " + dx.ToString(CultureInfo.InvariantCulture) + ", " + dy.ToString(CultureInfo.InvariantCulture);
	}

	void Move(Vector2 from, Vector2 to)
	{
		// Ten equal steps, one frame each: from (100,100) to (200,300) the first move lands on
		// (110,120) and the tenth on (200,300), twelve frames in all with the down and up frames.
		const int steps = 10;
		LeanFinger f = LeanTouch.SimulateDown(from);
		Wait(Frame);
		for (int i = 1; i <= steps; i++) {
			LeanTouch.SimulateMove(f, from + (to - from) * ((float)i / steps));
			Wait(Frame);
		}
		LeanTouch.SimulateUp(f);
		Wait(Frame);
	}

	public string Pinch(float factor)
	{
		if (Camera.main == null) return "no camera in this scene";
		const int steps = 10;
		Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
		// Two fingers sit on a horizontal line through the screen centre, r0 either side; a factor
		// above 1 spreads them and one below 1 brings them together. On a 1536-high screen r0 is
		// 192, and factor 2 ends with the fingers 768 pixels apart.
		float r0 = Screen.height / 8f, r1 = r0 * factor;
		LeanFinger a = LeanTouch.SimulateDown(c - new Vector2(r0, 0));
		LeanFinger b = LeanTouch.SimulateDown(c + new Vector2(r0, 0));
		Wait(Frame);
		for (int i = 1; i <= steps; i++) {
			float r = r0 + (r1 - r0) * i / steps;
			LeanTouch.SimulateMove(a, c - new Vector2(r, 0));
			LeanTouch.SimulateMove(b, c + new Vector2(r, 0));
			Wait(Frame);
		}
		LeanTouch.SimulateUp(a);
		LeanTouch.SimulateUp(b);
		Wait(Frame);
		return "pinched by " + factor.ToString(CultureInfo.InvariantCulture);
	}

	// ---- what is on screen

	public string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path == null) {
			// Only roots and children that are themselves active are listed; an inactive object
			// hides its whole subtree.
			foreach (GameObject root in EngineLoop.Roots())
				if (root.activeSelf)
					ShowTree(root, "", sb);
		} else {
			GameObject go = Find(path);
			string why = Missing(path, go);
			if (why != null) return why;
			ShowTree(go, "", sb);
		}
		// Drops the last newline; with no active roots the result is empty, which Program does not
		// print.
		return sb.ToString().TrimEnd('\n');
	}

	void ShowTree(GameObject go, string indent, StringBuilder sb)
	{
		sb.Append(indent).Append(go.name).Append(Describe(go)).Append('\n');
		for (int i = 0; i < go.transform.childCount; i++) {
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf)
				ShowTree(child, indent + "  ", sb);
		}
	}

	/// <summary>
	/// One line about an object's components: its Text, control states, and the other components.
	/// </summary>
	public static string Describe(GameObject go)
	{
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents<Component>()) {
			// Every object has a Transform, and UI objects a RectTransform, so neither is listed.
			if (c is Transform) continue;
			Text t = c as Text;
			Button b = c as Button;
			Toggle tg = c as Toggle;
			Slider s = c as Slider;
			Renderer r = c as Renderer;
			// The first matching kind decides each component's entry, for example Label
			// text="Start"; components of other kinds show by type name.
			if (t != null) parts.Add("text=\"" + t.text + "\"");
			else if (b != null) parts.Add(b.interactable ? "[button]" : "[button, not interactable]");
			else if (tg != null) parts.Add("[toggle " + (tg.isOn ? "on" : "off") + "]");
			else if (s != null) parts.Add("[slider " + s.value.ToString(CultureInfo.InvariantCulture) + "]");
			else if (r != null) parts.Add(r.enabled ? "Renderer(" + TextureName(r) + ")" : "Renderer(hidden)");
			else parts.Add(c.GetType().Name);
		}
		// The leading space separates the list from the name ShowTree puts before it.
		return parts.Count == 0 ? "" : " " + string.Join(" ", parts.ToArray());
	}

	static string TextureName(Renderer r)
	{
		if (r.material == null || r.material.mainTexture == null) return "";
		return r.material.mainTexture.name;
	}

	public string Inspect(string path)
	{
		GameObject go = Find(path);
		// Unlike the other commands, Inspect works on inactive objects and marks them
		// "(inactive)".
		if (go == null) return "no such object: " + path;
		StringBuilder sb = new StringBuilder();
		sb.Append(go.name).Append(go.activeInHierarchy ? "" : " (inactive)").Append('\n');
		foreach (Component c in go.GetComponents<Component>()) {
			sb.Append("  ").Append(c.GetType().Name).Append('\n');
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				// Fields declared by the engine's own types are skipped, so only the game scripts'
				// public fields are listed, inherited ones included.
				if (f.DeclaringType.Assembly == typeof(Component).Assembly) continue;
				sb.Append("    ").Append(f.Name).Append(" = ").Append(Value(f.GetValue(c))).Append('\n');
			}
		}
		return sb.ToString().TrimEnd('\n');
	}

	static string Value(object v)
	{
		if (v == null) return "null";
		UnityEngine.Object o = v as UnityEngine.Object;
		if (o != null) return o == null ? "null" : o.name;
		// Strings are checked before IEnumerable because a string is a sequence of characters.
		if (v is string) return "\"" + v + "\"";
		IEnumerable list = v as IEnumerable;
		if (list != null) {
			List<string> items = new List<string>();
			// Items are formatted the same way, so nested lists and object references inside lists
			// show by name.
			foreach (object i in list) items.Add(Value(i));
			return "[" + string.Join(", ", items.ToArray()) + "]";
		}
		if (v is float) return ((float)v).ToString(CultureInfo.InvariantCulture);
		return v.ToString();
	}
}
