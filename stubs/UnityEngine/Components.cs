// Stand-in for the Unity engine's built-in components and assets: colliders with bounds from size and
// scale, Physics (raycasts hit nothing), Renderer and Material (colors by property name),
// ParticleSystem, Texture, an orthographic Camera, AudioSource/AudioClip (playing prints the clip).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		protected virtual Vector3 Size { get { return Vector3.one; } }

		/// <summary>Size times the lossy scale.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(Size, transform.lossyScale);
				return new Bounds(new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		protected override Vector3 Size { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;

		protected override Vector3 Size { get { return Vector3.one * (2 * radius); } }
	}

	public struct RaycastHit
	{
		public Collider collider { get { return null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public static class LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			return layerName == "UI" ? 5 : -1;
		}
	}

	public class Renderer : Component
	{
		Material shared;

		/// <summary>As Unity: the first use gives this renderer a material of its own.</summary>
		public Material material
		{
			get
			{
				if (shared == null || shared.owner != this) shared = new Material(shared) { owner = this };
				return shared;
			}
		}
	}

	public class Material : Object
	{
		internal Renderer owner;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		/// <summary>A color never set reads as white.</summary>
		public Color GetColor(string propertyName)
		{
			Color c;
			return colors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
	}

	public class ParticleSystem : Component
	{
		public void Clear() { }
		public void Play() { }
	}

	public class Texture : Object
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		/// <summary>The first enabled, active camera named "Main Camera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (go.destroyed || !go.activeInHierarchy || go.name != "Main Camera") continue;
					foreach (Component c in go.components)
						if (c is Camera && ((Camera)c).enabled && !c.destroyed) return (Camera)c;
				}
				return null;
			}
		}

		/// <summary>Orthographic: from the point on the near plane under the screen point, along the camera's forward.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float x = (position.x / Screen.width * 2 - 1) * orthographicSize * aspect;
			float y = (position.y / Screen.height * 2 - 1) * orthographicSize;
			return new Ray(t.position + t.right * x + t.up * y + t.forward * nearClipPlane, t.forward);
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		/// <summary>Prints `♪ name`: a clip on an enabled source that is active.</summary>
		public void Play()
		{
			if (clip == null || !enabled || destroyed || !gameObject.activeInHierarchy) return;
			Engine.Print("♪ " + clip.name);
		}

		public void Stop() { }
	}
}
