// Stand-in for the Unity engine's object model: Object (destroyed objects equal null), GameObject,
// Component and Transform (hierarchy, active state, Instantiate with reference remapping, Destroy).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	/// <summary>
	/// Builds every scene object through the GameObject constructor, which registers it in
	/// Engine.objects unless asset mode is on and always attaches a Transform first. Instantiate
	/// rebuilds the whole hierarchy before it copies any component fields, so references that point
	/// into the source tree land on their copies.
	/// </summary>
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public static Object Instantiate(Object original) { return Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		/// <summary>Unity's rule: the object goes at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.toDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		/// <summary>The first T on an active scene object.</summary>
		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T) return (T)(Object)c;
			return null;
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (position.HasValue) root.transform.position = position.Value;
			if (rotation.HasValue) root.transform.rotation = rotation.Value;
			foreach (Component c in root.transform.Tree(true)) Engine.Added(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { layer = source.layer };
			go.activeSelf = source.activeSelf;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour) ((Behaviour)copy).enabledFlag = ((Behaviour)c).enabledFlag;
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}

		/// <summary>
		/// Copies what Unity would serialize: public fields (no delegates), and for the stand-ins'
		/// own types also their private plain values and object references.
		/// </summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.IsInitOnly || typeof(Delegate).IsAssignableFrom(ft)) continue;
					bool ours = t.Assembly == typeof(Object).Assembly && (ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft));
					if (f.IsPublic || ours) f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			if (value is Array)
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				var list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}
	}
#pragma warning restore 660, 661

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, keep;
		internal bool activeSelfFlag = true;

		public int layer { get; set; }

		public GameObject(string name)
		{
			this.name = name;
			isAsset = Engine.assetMode > 0;
			if (!isAsset) Engine.objects.Add(this);
			Attach(new Transform());
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfFlag; } internal set { activeSelfFlag = value; } }

		public bool activeInHierarchy
		{
			get
			{
				Transform p = transform.parentTransform;
				return activeSelfFlag && (p == null || p.gameObject.activeInHierarchy);
			}
		}

		/// <summary>Unity 4's obsolete property: reads the state in the hierarchy, sets like SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			var snap = Engine.Snap(this);
			activeSelfFlag = value;
			Engine.Apply(snap);
		}

		public void SetActiveRecursively(bool state)
		{
			var snap = Engine.Snap(this);
			foreach (Transform t in transform.Tree()) t.gameObject.activeSelfFlag = state;
			Engine.Apply(snap);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T && !c.destroyed) return (T)(object)c;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		/// <summary>On active objects only.</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			foreach (Transform t in transform.Tree())
			{
				if (!t.gameObject.activeInHierarchy) continue;
				foreach (Component c in t.gameObject.components)
					if (c is T && !c.destroyed) found.Add((T)(object)c);
			}
			return found.ToArray();
		}

		/// <summary>
		/// Unlike Unity 4, where this property gives null on an object without a Renderer, the stub
		/// adds a Renderer on first access, so it never gives null.
		/// </summary>
		public Renderer renderer { get { return GetComponent<Renderer>() ?? AddComponent<Renderer>(); } }

		/// <summary>
		/// The same holds here: where Unity gives null, the stub adds a ParticleSystem.
		/// </summary>
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>() ?? AddComponent<ParticleSystem>(); } }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null); }

		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value); }

		/// <summary>Active scene objects only, as Unity.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public Renderer renderer { get { return go.renderer; } }
	}

	/// <summary>
	/// World position = parent's position + parent's rotation * (parent's lossy scale * local position);
	/// the lossy scale ignores rotation.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion rot = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation
		{
			get { return rot; }
			set
			{
				float n = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				rot = n < 1e-6f ? Quaternion.identity : new Quaternion(value.x / n, value.y / n, value.z / n, value.w / n);
			}
		}

		public Vector3 localEulerAngles { set { rot = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set
			{
				localPosition = parent == null ? value
					: Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return parent == null ? rot : parent.rotation * rot; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		/// <summary>Like Unity, the object keeps its place in the world when its parent changes.</summary>
		public Transform parent
		{
			get { return parentTransform == null || parentTransform.destroyed ? null : parentTransform; }
			set { SetParent(value, true); }
		}

		public Transform root { get { return parent == null ? this : parent.root; } }
		public int childCount { get { return children.Count; } }

		/// <summary>A direct child by name, or a path of names joined by '/'; inactive ones too.</summary>
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		internal void SetParent(Transform p, bool keepWorld)
		{
			if (p == parentTransform) return;
			var snap = Engine.Snap(gameObject);
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (keepWorld)
			{
				position = wp;
				rotation = wr;
				localScale = p == null ? ws : Divide(ws, p.lossyScale);
			}
			Engine.Apply(snap);
		}

		/// <summary>This transform and its descendants, depth first; or all their components.</summary>
		internal IEnumerable Tree(bool components = false)
		{
			var list = new List<object>();
			Collect(list, components);
			return list;
		}

		void Collect(List<object> list, bool components)
		{
			if (components) list.AddRange(gameObject.components);
			else list.Add(this);
			foreach (Transform c in children) c.Collect(list, components);
		}

		internal string Path { get { return parent == null ? name : parent.Path + "/" + name; } }

		static Vector3 Divide(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}
	}
}
