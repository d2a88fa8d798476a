// Stand-in for the Unity engine (not the engine itself): objects, components and transforms, with
// the engine's "destroyed reads as null" rule and hierarchy cloning for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		/// <summary>
		/// Gives the bare name, whereas Unity's ToString adds the type in parentheses after the
		/// name.
		/// </summary>
		public override string ToString() => name;

		public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

		/// <summary>Keeps the object's root, with everything under it, through single scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// An object below the root marks its whole root to be kept here, whereas Unity's
			// DontDestroyOnLoad works only on root objects and warns for any other.
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Clone(original, position, rotation);

		/// <summary>Copies the whole hierarchy of the original with its components; references inside it
		/// point at the copies.</summary>
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			foreach (var pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Engine.Woken(copy);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name, whereas Unity's Instantiate appends "(Clone)" to
			// the name of the copied root.
			var go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.tag = src.tag; go.layer = src.layer; go.active = src.activeSelf;
			map[src] = go; map[src.transform] = go.transform;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			if (src.transform is RectTransform r) { ((RectTransform)go.transform).sizeDelta = r.sizeDelta; ((RectTransform)go.transform).anchoredPosition = r.anchoredPosition; }
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)c.Copy();
				n.Reset(go);
				go.components.Add(n);
				Engine.Added(n);
				map[c] = n;
			}
			foreach (Transform child in src.transform) CopyTree(child.gameObject, go.transform, map);
			return go;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
					else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
					{
						var na = (Array)a.Clone();
						for (int i = 0; i < na.Length; i++) if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
						f.SetValue(c, na);
					}
					else if (v is IList l && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0]))
					{
						var nl = (IList)Activator.CreateInstance(v.GetType());
						foreach (var e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out var me) ? me : e);
						f.SetValue(c, nl);
					}
				}
		}

		/// <summary>
		/// A shallow copy of every field, private and unserialized ones included, so other
		/// reference fields stay shared with the original; Unity's Instantiate copies only
		/// serialized fields, into fresh values. Afterwards Remap changes only fields holding
		/// engine objects, or arrays and generic lists of them.
		/// </summary>
		internal object Copy() => MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		public Transform transform { get; private set; }
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.Reset(this);
			components.Add(transform);
			Engine.Created(this);
			foreach (var t in types) if (t != typeof(RectTransform)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.ActivationChanged(this, !was);
		}

		public bool CompareTag(string t) => tag == t;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.Reset(this);
			components.Add(c);
			Engine.Added(c);
			if (activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(transform, list, includeInactive);
			return list.ToArray();
		}
		static void Collect<T>(Transform t, List<T> list, bool inactive)
		{
			if (!inactive && !t.gameObject.activeInHierarchy) return;
			list.AddRange(t.gameObject.components.OfType<T>());
			foreach (Transform c in t) Collect(c, list, inactive);
		}

		/// <summary>Calls the named method on every component of this active object that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy) return;
			foreach (var c in components.ToList())
				if (c is MonoBehaviour m) Engine.Call(m, methodName, value == null ? new object[0] : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		internal virtual void Reset(GameObject go) { gameObject = go; destroyed = false; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string t) => gameObject.tag == t;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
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
				if (this is MonoBehaviour m && gameObject.activeInHierarchy) Engine.EnabledChanged(m);
			}
		}
	}

	public class Transform : Component, IEnumerable
	{
		Transform _parent;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal override void Reset(GameObject go) { base.Reset(go); children = new List<Transform>(); _parent = null; }

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			// Only world position and rotation are kept; Unity also adjusts the local scale to
			// keep the world scale, which here changes with the new parent's scale.
			if (worldPositionStays) { position = pos; rotation = rot; }
			if (was != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject, !was);
		}
		internal void Detach() { _parent?.children.Remove(this); _parent = null; }

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		/// <summary>
		/// Parent scales multiply axis by axis without regard to rotation, so under a rotated,
		/// non-uniformly scaled parent the results differ from Unity's matrix transform.
		/// </summary>
		internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 TransformDirection(float x, float y, float z) => rotation * new Vector3(x, y, z);

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, d = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 point)
		{
			if ((point - position).sqrMagnitude > 1e-8f) rotation = Quaternion.LookRotation(point - position);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
