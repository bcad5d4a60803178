// Stand-in for the Unity engine: objects, components and the transform hierarchy that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string _name;

		internal virtual Object Owner { get { return this; } }

		public string name { get { return Owner._name; } set { Owner._name = value; } }

		/// <summary>A destroyed Object equals null and is false.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Takes effect at the end of the frame in which t seconds have passed.</summary>
		public static void Destroy(Object obj, float t = 0) { Host.destroying.Add((obj, Host.time + t)); }

		/// <summary>
		/// Only a GameObject can be cloned here: any other Object fails the cast and throws.
		/// Unity's Instantiate also copies a component along with its GameObject, or an asset.
		/// </summary>
		public static Object Instantiate(Object original) { return Host.Clone((GameObject)original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Host.Clone((GameObject)original, false);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Wake(clone);
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>By class name, in any loaded assembly; null when there is no such class.</summary>
		public Component AddComponent(string className)
		{
			Type type = AppDomain.CurrentDomain.GetAssemblies()
				.Select(a => a.GetType(className)).FirstOrDefault(t => t != null && t.IsSubclassOf(typeof(Component)));
			return type == null ? null : AddComponent(type);
		}

		Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) Host.behaviours.Add(behaviour);
			if (activeInHierarchy) Host.Wake(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(c => c); }

		public Component GetComponent(string className) { return components.FirstOrDefault(c => c && c.GetType().Name == className); }

		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.Wake(this);
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Transform t in transform.ActiveHierarchy())
				foreach (MonoBehaviour behaviour in t.gameObject.components.OfType<MonoBehaviour>().ToList())
					received |= Host.Call(behaviour, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>Only the scene's active objects.</summary>
		public static GameObject Find(string name)
		{
			// The name is matched whole, so a path with '/' finds nothing here, unlike Unity,
			// which follows such a path down the hierarchy.
			return Host.Scene.FirstOrDefault(o => o.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Host.Scene.Where(o => o.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal bool woke;

		internal override Object Owner { get { return gameObject; } }

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }

		/// <summary>The object's and its active descendants' components.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return transform.ActiveHierarchy().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();
		}

		/// <summary>Called once, when the object is first active.</summary>
		internal virtual void Wake() { }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal override void Wake() { Host.Call(this, "Awake"); }

		/// <summary>Runs at once up to the first yield; `yield return null` resumes it next frame.</summary>
		public void StartCoroutine(IEnumerator routine) { StartCoroutine(routine, null); }

		/// <summary>
		/// Returns nothing here, whereas Unity's StartCoroutine returns a Coroutine.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			var routine = (IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null);
			StartCoroutine(routine, methodName);
		}

		void StartCoroutine(IEnumerator routine, string methodName)
		{
			if (routine.MoveNext()) Host.coroutines.Add(new Host.Coroutine { owner = this, routine = routine, name = methodName, frame = Host.frame });
		}

		public void StopCoroutine(string methodName) { Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }

		/// <summary>After that much game time; dropped when the behaviour is destroyed.</summary>
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, name = methodName, due = Host.time + time }); }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// This is internal here, as are localRotation and lossyScale below, while Unity exposes
		/// all three publicly.
		/// </summary>
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world pose.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
		}

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		internal Vector3 lossyScale
		{
			get
			{
				Vector3 ps = _parent == null ? Vector3.one : _parent.lossyScale;
				return new Vector3(ps.x * localScale.x, ps.y * localScale.y, ps.z * localScale.z);
			}
		}

		public Vector3 position
		{
			get
			{
				if (_parent == null) return localPosition;
				Vector3 s = _parent.lossyScale;
				return _parent.position + _parent.rotation * new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
			}
			set
			{
				if (_parent == null) { localPosition = value; return; }
				Vector3 s = _parent.lossyScale, p = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				localPosition = new Vector3(p.x / s.x, p.y / s.y, p.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set
			{
				Quaternion q = System.Numerics.Quaternion.Normalize(value);
				localRotation = _parent == null ? q : Quaternion.Inverse(_parent.rotation) * q;
			}
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Direct children, inactive ones too.</summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction.magnitude > 0) rotation = Quaternion.LookRotation(direction, Vector3.up);
		}

		/// <summary>Links a clone's child, keeping its local pose.</summary>
		internal void Attach(Transform parent)
		{
			_parent = parent;
			parent.children.Add(this);
		}

		/// <summary>This transform and its active descendants.</summary>
		internal IEnumerable<Transform> ActiveHierarchy() { return Hierarchy().Where(t => t == this || t.gameObject.activeInHierarchy); }

		/// <summary>This transform and all below it, depth first.</summary>
		internal IEnumerable<Transform> Hierarchy()
		{
			return new[] { this }.Concat(children.ToList().SelectMany(c => c.Hierarchy()));
		}
	}
}
