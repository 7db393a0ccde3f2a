// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return base.Equals(other); }
		public override int GetHashCode () { return base.GetHashCode(); }

		/// <summary>
		/// Copies a GameObject with its components and children; fields that point inside the
		/// copied tree are pointed at the copies.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			// The cast makes a Component original throw here. Unity accepts a component, copies
			// its GameObject and returns the copied component.
			GameObject copy = ((GameObject)original).Copy(null, map);
			foreach(Component c in map.Values.OfType<Component>()) {
				for(Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object value = f.GetValue(c) as Object;
						if((object)value != null && map.ContainsKey(value))
							f.SetValue(c, map[value]);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			PlayerLoop.Wake(copy);
			return copy;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if(obj != null && !PlayerLoop.doomed.Contains(obj))
				PlayerLoop.doomed.Add(obj);
		}

		public static Object FindObjectOfType (Type type) {
			return PlayerLoop.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).FirstOrDefault(type.IsInstanceOfType);
		}

		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).kept = true;
		}

		internal Object Clone () {
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			Attach(transform);
			PlayerLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		/// <summary>
		/// Activation wakes the components that were never awake; deactivation sends OnDisable.
		/// </summary>
		public void SetActive (bool value) {
			if(active == value)
				return;
			if(!value)
				foreach(Component c in PlayerLoop.Tree(this).Where(c => c.gameObject.activeInHierarchy))
					PlayerLoop.Send(c, "OnDisable");
			active = value;
			if(value)
				PlayerLoop.Wake(this);
		}

		public Component AddComponent (Type type) {
			foreach(RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if(GetComponent(required.type) == null)
					AddComponent(required.type);
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if(activeInHierarchy)
				PlayerLoop.Wake(c);
			return c;
		}

		public Component GetComponent (Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}
		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}
		public T[] GetComponents<T> () {
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find (string name) {
			return PlayerLoop.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
			return PlayerLoop.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}

		/// <summary>
		/// Calls the named method, private ones too, on every script of this object.
		/// </summary>
		public void SendMessage (string methodName) {
			foreach(Component c in components.ToArray())
				PlayerLoop.Send(c, methodName);
		}

		void Attach (Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		internal GameObject Copy (Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name);
			copy.tag = tag;
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach(Component c in components.Skip(1)) {
				// This is a shallow copy, so arrays and lists in a clone are shared with the
				// original. Unity's Instantiate gives the copy its own.
				Component clone = (Component)c.Clone();
				clone.awoken = clone.started = false;
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach(Transform child in transform)
				child.gameObject.Copy(copy.transform, map);
			return copy;
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke (string methodName, float time) {
			PlayerLoop.invokes.Add(new PlayerLoop.Call { target = this, method = methodName, due = Time.time + time });
		}

		/// <summary>
		/// Runs the routine to its first yield now; the player loop goes on with it.
		/// </summary>
		public void StartCoroutine (IEnumerator routine) {
			PlayerLoop.Step(new PlayerLoop.Call { target = this, routine = routine });
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}
		public Vector3 InverseTransformPoint (Vector3 point) {
			return Divide(Quaternion.Inverse(rotation) * (point - position), lossyScale);
		}
		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if(parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if(value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
				localScale = value == null ? s : Divide(s, value.lossyScale);
			}
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}

		static Vector3 Divide (Vector3 a, Vector3 b) {
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
	}

	public class HideInInspector : Attribute {
	}

	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent (Type requiredComponent) {
			type = requiredComponent;
		}
	}
}
