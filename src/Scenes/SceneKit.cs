using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// What the scene builders share: objects placed under a parent, UI panels, texts and controls,
/// and card slots with blank placeholder art.
/// </summary>
public static class SceneKit
{
	/// <summary>
	/// A new object under parent (or at the root) at a local position.
	/// </summary>
	public static GameObject Make(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = localPosition;
		return go;
	}

	public static GameObject Make(string name, GameObject parent)
	{
		return Make(name, parent, Vector3.zero);
	}

	/// <summary>
	/// A UI object with a RectTransform of the given size.
	/// </summary>
	public static GameObject Panel(string name, GameObject parent, float width, float height)
	{
		GameObject go = Make(name, parent);
		go.AddComponent<RectTransform>().sizeDelta = new Vector2(width, height);
		return go;
	}

	public static GameObject Panel(string name, GameObject parent)
	{
		return Panel(name, parent, 400, 300);
	}

	public static Text Label(string name, GameObject parent, string text)
	{
		Text t = Panel(name, parent, 300, 40).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// A button with a child Text as its label, calling handler when clicked.
	/// </summary>
	public static Button Button(string name, GameObject parent, string label, UnityAction handler)
	{
		GameObject go = Panel(name, parent, 200, 50);
		go.AddComponent<Image>();
		Button b = go.AddComponent<Button>();
		Label("Text", go, label);
		if (handler != null)
			b.onClick.AddListener(handler);
		return b;
	}

	public static Slider Slider(string name, GameObject parent, UnityAction<float> handler)
	{
		Slider s = Panel(name, parent, 300, 30).AddComponent<Slider>();
		if (handler != null)
			s.onValueChanged.AddListener(handler);
		return s;
	}

	public static Toggle Toggle(string name, GameObject parent, string label)
	{
		GameObject go = Panel(name, parent, 300, 30);
		Toggle t = go.AddComponent<Toggle>();
		Label("Label", go, label);
		return t;
	}

	/// <summary>
	/// A world object with a renderer showing a blank texture, scaled to a card's size.
	/// </summary>
	public static GameObject Card(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject go = Make(name, parent, localPosition);
		go.transform.localScale = new Vector3(1f, 0.01f, 1.4f);
		go.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(name);
		return go;
	}

	public static BoxCollider Collider(GameObject go, string layer)
	{
		if (layer != null)
			go.layer = LayerMask.NameToLayer(layer);
		return go.AddComponent<BoxCollider>();
	}

	public static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 0.5f);
	}

	/// <summary>
	/// A blank clip, named after the field, in every clip field of an Audio component.
	/// </summary>
	public static void Clips(Audio audio)
	{
		foreach (System.Reflection.FieldInfo field in typeof(Audio).GetFields())
			if (field.FieldType == typeof(AudioClip))
				field.SetValue(audio, Clip(field.Name));
	}

	/// <summary>
	/// A hidden zoom panel with room for 30 cards and a Close button.
	/// </summary>
	public static ZoomPanel Zoom(string name, GameObject parent, GameObject cardDictionary)
	{
		GameObject go = Panel(name, parent, 2048, 1536);
		ZoomPanel zoom = go.AddComponent<ZoomPanel>();
		zoom.cardDictionary = cardDictionary;
		zoom.cards = new GameObject[30];
		for (int i = 0; i < 30; i++) {
			zoom.cards[i] = Card("Card" + i, go, new Vector3(-900 + 120 * (i % 15), 0, 300 - 400 * (i / 15)));
			zoom.cards[i].SetActive(false);
		}
		Button("CloseButton", go, "Close", zoom.Close);
		go.SetActive(false);
		return zoom;
	}
}
