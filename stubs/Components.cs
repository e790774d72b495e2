// Stand-in for UnityEngine's built-in components and assets (Collider, BoxCollider, Renderer, MeshRenderer,
// Material, Texture, Texture2D, AudioSource, AudioClip, TextMesh, Camera, Canvas). Nothing is drawn or played:
// art is a named placeholder, a sound is a log line. Cameras look down the y axis (screen x = world x,
// screen y = world z).
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; } = Vector3.zero;
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;
		public Material material
		{
			get { if ((object)_material == null) _material = new Material { name = name }; return _material; }
			set { _material = value; }
		}

		// A unit mesh: centred on the object, sized by the scale of its hierarchy.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.ScaleProduct();
				return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		internal Material() { }

		public Texture mainTexture { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		internal Texture() { }
	}

	public class Texture2D : Texture
	{
		// A blank placeholder with a name.
		public Texture2D(string name) { this.name = name; }
	}

	public class AudioClip : Object
	{
		float _length;

		AudioClip() { }

		public float length { get { return _length; } }

		// A blank placeholder clip with a name and a length in seconds.
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, _length = length }; }
	}

	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if ((object)clip == null) { Debug.LogWarning("PlayOneShot was called with a null AudioClip."); return; }
			Debug.Log("[audio] " + clip.name);
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}

	public class Canvas : Behaviour { }

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; }
		public float fieldOfView { get; set; } = 60f;

		// The first enabled camera on an active object, in creation order.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (!go.activeInHierarchy) continue;
					foreach (Component c in go.components)
						if (c is Camera cam && cam.enabled) return cam;
				}
				return null;
			}
		}

		// World units per screen pixel on the ground plane (y = 0 for a perspective camera).
		internal float WorldPerPixel()
		{
			float half = orthographicSize;
			if (!orthographic)
			{
				float h = transform.position.y;
				half = h > 0 ? h * (float)System.Math.Tan(fieldOfView * System.Math.PI / 360) : orthographicSize;
			}
			return half / (Screen.height * 0.5f);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float k = WorldPerPixel();
			return new Vector3(Screen.width * 0.5f + (position.x - c.x) / k, Screen.height * 0.5f + (position.z - c.z) / k, c.y - position.y);
		}

		// A ray from the camera's height straight down through the world point under the screen point.
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Vector3 c = transform.position;
			float k = WorldPerPixel();
			return new Ray(new Vector3(c.x + (pos.x - Screen.width * 0.5f) * k, c.y, c.z + (pos.y - Screen.height * 0.5f) * k), Vector3.down);
		}
	}
}
