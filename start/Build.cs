// The start's scene tools: making objects, wiring each script's empty fields to the scene as the
// editor's inspector would, and printing objects for the "show" command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameStart
{
	public static class Build
	{
		/// <summary>
		/// Every object made since the last Begin, in order of making. Fill and FindComponent
		/// search only this list, so objects from a scene built earlier are not matched once Begin
		/// has replaced it.
		/// </summary>
		static List<GameObject> made = new List<GameObject>();
		/// <summary>
		/// Blank children that Fill made for one field. Lookups skip them, so a placeholder is
		/// never handed to another script by name, and Show prints them only when they hold a
		/// widget or children.
		/// </summary>
		static readonly HashSet<GameObject> placeholders = new HashSet<GameObject>();

		/// <summary>Starts a scene's list of objects.</summary>
		public static void Begin() { made = new List<GameObject>(); placeholders.Clear(); }

		/// <summary>
		/// The new object becomes a UI rectangle whenever its parent already is one, so children of
		/// UI stay UI.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] components)
			=> Make(name, parent, active, parent != null && parent.transform is RectTransform, components);

		static GameObject Make(string name, GameObject parent, bool active, bool ui, Type[] components)
		{
			var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : new Type[0]);
			// With worldPositionStays false the child keeps its local values, so a fresh child
			// sits at its parent's origin.
			if (parent != null) go.transform.SetParent(parent.transform, false);
			foreach (var t in components) go.AddComponent(t);
			go.SetActive(active);
			made.Add(go);
			return go;
		}

		/// <summary>
		/// Like the plain Obj, but placed relative to the parent. Here active comes after the
		/// position.
		/// </summary>
		public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, bool active = true)
		{
			var go = Obj(name, parent, active);
			go.transform.localPosition = localPosition;
			return go;
		}

		/// <summary>A UI object: a rectangle on the screen.</summary>
		public static GameObject Ui(string name, GameObject parent = null, bool active = true, params Type[] components)
			=> Make(name, parent, active, true, components);

		/// <summary>
		/// Lets a component be added inside an expression and used straight away, as the scene
		/// builders chain it.
		/// </summary>
		public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

		public static Text Text(string name, GameObject parent, string text = "", bool active = true)
		{
			var t = Ui(name, parent, active).Add<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(string name, GameObject parent, bool active = true) => Ui(name, parent, active).Add<Image>();

		/// <summary>A solid box: a collider of the given size at the given world position.</summary>
		public static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 size, string tag = "Untagged", int layer = 0)
		{
			var go = Obj(name, parent);
			go.transform.position = position;
			go.tag = tag;
			go.layer = layer;
			go.Add<BoxCollider>().size = size;
			return go;
		}

		/// <summary>
		/// One blank asset per index, named by number: Assets&lt;Material&gt;("Parachutemat", 3)
		/// gives Parachutemat0, Parachutemat1 and Parachutemat2.
		/// </summary>
		public static T[] Assets<T>(string name, int count) where T : Object, new()
			=> Enumerable.Range(0, count).Select(i => new T { name = name + i }).ToArray();

		/// <summary>
		/// Objects named name0 to name(count-1) under the parent; for example, 35 gives
		/// Finalweapon0 to Finalweapon34.
		/// </summary>
		public static GameObject[] Many(string name, GameObject parent, int count, bool active = true)
			=> Enumerable.Range(0, count).Select(i => Obj(name + i, parent, active)).ToArray();

		/// <summary>
		/// True for types whose namespace starts with UnityEngine (UnityEngine.UI included) or is
		/// TacticalAI. Game scripts with no namespace are false.
		/// </summary>
		static bool Engineish(Type t) => t.Namespace != null && (t.Namespace.StartsWith("UnityEngine") || t.Namespace == "TacticalAI");

		/// <summary>
		/// Looks first under the owner (itself and its children, inactive ones too) for a component
		/// of the type with the field's name, then through the scene's non-placeholder objects by
		/// name. Without a name match, a game script takes the scene's first of its type. An engine
		/// type is taken only when the scene holds exactly one. For example, a Camera field in the
		/// game scene, which has many cameras, gets null here, and Make then gives it a placeholder
		/// camera.
		/// </summary>
		static Component FindComponent(Type t, string name, GameObject owner)
		{
			var mine = owner.GetComponentsInChildren<Component>(true).Where(c => t.IsInstanceOfType(c));
			var scene = made.Where(g => g && !placeholders.Contains(g)).SelectMany(g => g.GetComponents<Component>()).Where(c => t.IsInstanceOfType(c)).ToList();
			return mine.FirstOrDefault(c => c.name == name)
				?? scene.FirstOrDefault(c => c.name == name)
				?? (Engineish(t) && scene.Count != 1 ? null : scene.FirstOrDefault());
		}

		/// <summary>Gives every script of the scene what its empty public fields need, as a scene
		/// file would: the scene's object of the field's type (by the field's name first), or a blank
		/// placeholder child named after the field for art, widgets and other engine parts.</summary>
		public static void Fill(params string[] leaveEmpty)
		{
			// The list is copied first because Make adds placeholders to made while this loop
			// runs. The walk goes from the script's own class up to MonoBehaviour. DeclaredOnly
			// reads each class's fields once, so a genericShooter fills its own fields and then
			// those of GenericShooter_Assault.
			foreach (var script in made.ToList().Where(g => g).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(m => !(m is PhotonView)).ToList())
				for (Type type = script.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
					foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					{
						// Entries name the declaring class and the field, such as
						// "ProjectileDestoy.rocket". Those fields stay as they are.
						if (f.IsDefined(typeof(HideInInspector)) || leaveEmpty.Contains(type.Name + "." + f.Name)) continue;
						object v = f.GetValue(script);
						// Engine objects count as set only while alive. Other values count as set
						// when not null, so numbers and bools are never touched.
						if (v is Object o ? (bool)o : v != null) continue;
						var value = Make(f.FieldType, f.Name, script.gameObject);
						// A null result, as for a string, leaves the field unchanged.
						if (value != null) f.SetValue(script, value);
					}
		}

		static object Make(Type t, string name, GameObject owner)
		{
			// Arrays become empty arrays, so loops over them run zero times. They are never filled
			// with found objects.
			if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
			// List fields get a new empty list from their parameterless constructor.
			if (typeof(IList).IsAssignableFrom(t)) return Activator.CreateInstance(t);
			if (t == typeof(GameObject) || t == typeof(Transform))
			{
				// Search order: the owner's children by the field's name, then any non-placeholder
				// scene object of that name, then a new placeholder child. A field named Chopper
				// on any script thus gets the scene's object named Chopper.
				var found = owner.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.name == name)
					?? made.FirstOrDefault(g => g && !placeholders.Contains(g) && g.name == name)?.transform
					?? Placeholder(name, owner).transform;
				// The cast gives both branches of the conditional one type.
				return t == typeof(Transform) ? found : (object)found.gameObject;
			}
			// A PhotonView field always gets the owner's own view, adding one when the owner has
			// none.
			if (t == typeof(PhotonView)) return owner.GetComponent<PhotonView>() ?? owner.Add<PhotonView>();
			if (typeof(Component).IsAssignableFrom(t))
			{
				var c = FindComponent(t, name, owner);
				// No match leaves game scripts, abstract types, rigidbodies and colliders null.
				// Only a concrete engine part gets a placeholder.
				if (c != null || !Engineish(t) || t.IsAbstract || typeof(Rigidbody).IsAssignableFrom(t) || typeof(Collider).IsAssignableFrom(t)) return c;
				var part = Placeholder(name, owner).AddComponent(t);
				// An AudioSource also gets a blank clip named after the field, so its clip is not
				// null.
				if (part is AudioSource source) source.clip = new AudioClip { name = name };
				return part;
			}
			// Other engine assets, such as sprites, materials and clips, are made blank and named
			// after the field.
			if (typeof(Object).IsAssignableFrom(t)) { var a = (Object)Activator.CreateInstance(t); a.name = name; return a; }
			return null;
		}

		static GameObject Placeholder(string name, GameObject owner)
		{
			// Built through Obj, so it is UI when the owner is UI, and it is also in made.
			var go = Obj(name, owner);
			placeholders.Add(go);
			return go;
		}

		// ---- finding and printing ----

		/// <summary>An object by name, or by a path "Parent/Child"; active objects first.</summary>
		public static GameObject Find(string path)
		{
			// The first part names the object. The rest is a path below it, resolved by
			// transform.Find.
			var parts = path.Split('/');
			// OrderBy keeps the listed order among equals, so among objects sharing a name the
			// first active one wins. For example, "Canvas/Upgradepage/Unlockallbutton" returns the
			// Unlockallbutton under the first Canvas that has that path, and null when none has.
			foreach (var go in Engine.Objects.OrderBy(g => g.activeInHierarchy ? 0 : 1))
			{
				if (go.name != parts[0]) continue;
				var t = parts.Length == 1 ? go.transform : go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>The object, whether it is active, and the state of the widgets and bodies under it.</summary>
		public static string Show(GameObject go, int depth = 0)
		{
			var sb = new StringBuilder();
			// Two spaces of indent per level. An object that is itself active but under an
			// inactive parent prints "(hidden by parent)".
			sb.Append(new string(' ', depth * 2)).Append(go.name).Append(go.activeSelf ? (go.activeInHierarchy ? "" : " (hidden by parent)") : " (inactive)");
			// World position is printed only for non-UI objects away from the origin.
			if (!(go.transform is RectTransform) && go.transform.position != Vector3.zero) sb.Append(" at ").Append(go.transform.position);
			// Each component prints by its first matching case. InputField comes before Selectable
			// because an input field is also a Selectable and would otherwise print as a button.
			// Renderer covers mesh, skinned and sprite renderers and prints only when off.
			foreach (var c in go.GetComponents<Component>())
				switch (c)
				{
					case Text t: sb.Append(" text=\"").Append(t.text).Append('"').Append(t.enabled ? "" : " (text off)"); break;
					case Image i: sb.Append(" image").Append(i.sprite != null ? " " + i.sprite.name : "").Append(i.fillAmount < 1f ? " fill=" + i.fillAmount.ToString("0.00") : "").Append(i.enabled ? "" : " (off)").Append(i.raycastTarget ? "" : " (not clickable)"); break;
					case InputField f: sb.Append(" input=\"").Append(f.text).Append('"').Append(f.interactable ? "" : " (disabled)"); break;
					case Selectable s: sb.Append(s is Slider sl ? " slider=" + sl.value : s is Scrollbar sb2 ? " scrollbar=" + sb2.value.ToString("0.00") : " button").Append(s.interactable ? "" : " (disabled)"); break;
					case Rigidbody r: sb.Append(" velocity=").Append(r.velocity).Append(" drag=").Append(r.drag); break;
					// False bools are left out, true bools print their name, and other values
					// print name=value; the last trigger follows ">". For example, a true Run and
					// Weapontype 3 give anim[Run Weapontype=3].
					case Animator a: sb.Append(" anim[").Append(string.Join(" ", a.parameters.Where(p => !(p.Value is bool b) || b).Select(p => p.Value is bool ? p.Key : p.Key + "=" + p.Value))).Append(a.lastTrigger != null ? " >" + a.lastTrigger : "").Append(']'); break;
					case Camera cam: sb.Append(" fov=").Append(cam.fieldOfView); break;
					case Renderer ren: sb.Append(ren.enabled ? "" : " (renderer off)"); break;
					case Light l: sb.Append(l.enabled ? " light on" : " light off"); break;
					case LODGroup lod: sb.Append(lod.enabled ? " lod" : " lod off"); break;
				}
			if (go.transform.localScale != Vector3.one) sb.Append(" scale=").Append(go.transform.localScale);
			// Drawn is cleared first so only what this object's OnDrawGizmos calls add is printed.
			Gizmos.Drawn.Clear();
			foreach (var m in go.GetComponents<MonoBehaviour>()) Engine.Call(m, "OnDrawGizmos");
			foreach (var g in Gizmos.Drawn) sb.Append(" gizmo ").Append(g);
			sb.AppendLine();
			// Children print down to depth 4 and never under an object that is itself inactive.
			// Placeholders print only when they carry a graphic, a selectable or children of their
			// own, so blank art is left out.
			if (depth < 4 && go.activeSelf)
				foreach (Transform child in go.transform)
					if (!placeholders.Contains(child.gameObject) || child.GetComponent<Graphic>() != null || child.GetComponent<Selectable>() != null || child.childCount > 0)
						sb.Append(Show(child.gameObject, depth + 1));
			return sb.ToString();
		}
	}
}
