// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours,
// with Unity's lifecycle (Awake, OnEnable, Start, OnDisable, OnDestroy), Instantiate, Destroy and
// coroutines. The host steps it through UnityEngine.Host. No Unity source copied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object
	{
		private static int _count;
		internal readonly int id = ++_count;
		internal bool destroyed;

		public virtual string name { get; set; }

		public override string ToString() { return name; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>Destroyed objects compare equal to null, as in Unity.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		/// <summary>
		/// Clones the whole hierarchy: public fields copied, lists and arrays copied, references into
		/// the copied hierarchy pointed at the copies. The copy wakes once it is complete.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component)
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetActive(source.activeSelf);
			return original is GameObject ? copy : map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.SetActive(false);
			copy.tag = source.tag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
				childCopy.SetActive(child.gameObject.activeSelf);
			}
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
			{
				bool engineType = t.Namespace == "UnityEngine";
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields of script types are never copied, and any value that is not
					// an engine object, an array or a generic list keeps the same reference in
					// both copies; Unity's Instantiate also copies private fields marked
					// SerializeField and gives the copy its own instances of serialisable classes.
					if ((engineType || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			Renderer renderer = to as Renderer;
			if (renderer != null && renderer.sharedMaterial != null)
			{
				renderer.material = new Material(renderer.sharedMaterial);
			}
		}

		private static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				return map.ContainsKey(o) ? map[o] : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
				{
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
				{
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}

		/// <summary>Destroys at the end of the frame, or after t seconds of game time.</summary>
		public static void Destroy(Object obj, float t = 0)
		{
			if (!ReferenceEquals(obj, null))
			{
				Host.ScheduleDestroy(obj, t);
			}
		}

		internal static void DestroyImmediate(Object obj)
		{
			GameObject go = obj as GameObject;
			if (ReferenceEquals(obj, null) || obj.destroyed)
			{
				return;
			}
			if (go == null)
			{
				Component c = (Component)obj;
				if (c.gameObject.activeInHierarchy)
				{
					Host.Disable(c);
				}
				if (c.awoken)
				{
					Host.Send(c, "OnDestroy");
				}
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			if (go.activeInHierarchy)
			{
				Host.Deactivate(go);
			}
			DestroyTree(go);
			go.transform.Detach();
			Host.roots.Remove(go);
		}

		private static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToList())
			{
				if (c.awoken)
				{
					Host.Send(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform.children.ToList())
			{
				DestroyTree(child.gameObject);
			}
		}

		/// <summary>
		/// The empty body does nothing here, while Unity moves the object so that it survives a
		/// scene load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Component> found = Host.ActiveObjects().SelectMany(go => go.components).Where(type.IsInstanceOfType).ToList();
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++)
			{
				result.SetValue(found[i], i);
			}
			return (Object[])result;
		}

	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;

		/// <summary>
		/// Any string can be set here, while Unity's tag setter throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			this.components.Add(transform);
			Host.roots.Add(this);
			foreach (Type type in components)
			{
				AddComponent(type);
			}
		}

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value || destroyed)
			{
				return;
			}
			bool was = activeInHierarchy;
			_activeSelf = value;
			Host.ActivityChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds required components first and creates null serialisable fields, as Unity's
		/// serializer does; wakes the component at once when the object is active.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.m_Type0) == null)
				{
					AddComponent(required.m_Type0);
				}
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour)
			{
				CreateSerializedDefaults(c);
			}
			if (activeInHierarchy)
			{
				Host.Wake(c);
			}
			return c;
		}

		private static void CreateSerializedDefaults(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				Type t = f.FieldType;
				if (f.GetValue(c) != null || f.IsDefined(typeof(NonSerializedAttribute), false))
				{
					continue;
				}
				if (t.IsArray)
				{
					f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				}
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)
					|| t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly == typeof(GameObject).Assembly
					&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
				{
					f.SetValue(c, Activator.CreateInstance(t));
				}
			}
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return activeInHierarchy ? Host.Tree(this, true).SelectMany(go => go.components).OfType<T>().ToArray() : new T[0];
		}

		/// <summary>
		/// Only an exact name match is found here, while Unity also accepts a slash-separated
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.ActiveObjects().FirstOrDefault(go => go.name == name);
		}

		/// <summary>
		/// An undefined tag just gives null here, while Unity throws for it.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.ActiveObjects().FirstOrDefault(go => go.tag == tag);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	}

	public class Component : Object
	{
		internal bool awoken, started, enableSent;
		internal readonly List<Routine> routines = new List<Routine>();

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Camera camera { get { return gameObject.camera; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;

		/// <summary>Keeps the world position, as Unity's parent setter does.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value)
				{
					return;
				}
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				bool was = gameObject.activeInHierarchy;
				if (_parent != null)
				{
					_parent.children.Remove(this);
				}
				else
				{
					Host.roots.Remove(gameObject);
				}
				_parent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				else if (!gameObject.destroyed)
				{
					Host.roots.Add(gameObject);
				}
				position = worldPosition;
				rotation = worldRotation;
				Host.ActivityChanged(gameObject, was);
			}
		}

		internal void Detach()
		{
			if (!ReferenceEquals(_parent, null))
			{
				_parent.children.Remove(this);
			}
			_parent = null;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition; }
			set { localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		public void LookAt(Vector3 worldPosition)
		{
			LookAt(worldPosition, Vector3.up);
		}
	}

	/// <summary>
	/// The body is empty here, so there is no enabled property as on Unity's Behaviour, and a
	/// component can't be switched off by itself.
	/// </summary>
	public class Behaviour : Component
	{
	}

	public sealed class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs to the first yield at once; each `yield return` resumes it a frame later.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				routines.Add(new Routine { Enumerator = routine, Frame = Time.frameCount });
			}
			// The returned Coroutine is a new empty object tied to nothing, while Unity's refers
			// to the started routine and can be passed to StopCoroutine.
			return new Coroutine();
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}
	}
}
