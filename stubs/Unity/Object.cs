// Stand-in for the Unity engine: objects, components, game objects and transforms.
// A destroyed object compares == null, as in Unity. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_bDestroyed;

		public string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = IsNull(a), bNullB = IsNull(b);
			if (bNullA || bNullB) return bNullA && bNullB;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) { EngineHost.DestroyLater(obj, 0f); }
		public static void Destroy(Object obj, float t) { EngineHost.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		// Only game objects are cloned (effect prefabs); the clone is a new empty object in the scene.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = new GameObject(original.name + "(Clone)");
			clone.transform.position = position;
			clone.transform.localRotation = rotation;
			return clone;
		}

		/// <summary>
		/// Returns just the name; Unity appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public T GetComponent<T>() where T : class
		{
			return m_gameObject == null ? null : m_gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting this only stores the flag here; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;
		internal Action m_start, m_update, m_lateUpdate, m_onGUI;
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		readonly Transform m_transform;
		bool m_bActiveSelf = true;

		public GameObject() : this("New Game Object") {}

		public GameObject(string name) : this(name, true) {}

		// Assets (prefabs) are game objects that are not in the scene.
		internal GameObject(string name, bool bInScene)
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_gameObject = this;
			m_components.Add(m_transform);
			if (bInScene) EngineHost.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_bActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return m_bActiveSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only stores the flag; Unity also calls OnEnable or OnDisable on the components of the
		/// object and of its children.
		/// </summary>
		public void SetActive(bool value) { m_bActiveSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(require.m_Type0) == null) AddComponent(require.m_Type0);
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.m_gameObject = this;
			component.name = name;
			m_components.Add(component);
			EngineHost.OnComponentAdded(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_components) if (c is T) return c as T;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.sceneObjects)
			{
				// A name containing '/' is compared as a whole name here; Unity reads it as a path
				// through the hierarchy.
				if (go.name == name && go.activeInHierarchy) return go;
			}
			return null;
		}
	}

	// Keeps its local values when re-parented (the game re-applies them itself).
	public class Transform : Component
	{
		Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				if (m_parent != null) m_parent.m_children.Remove(this);
				m_parent = value;
				if (m_parent != null) m_parent.m_children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return m_parent == null ? p : m_parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 p = (m_parent == null ? point : m_parent.InverseTransformPoint(point)) - localPosition;
			p = Quaternion.Inverse(localRotation) * p;
			return new Vector3(p.x / localScale.x, p.y / localScale.y, localScale.z == 0 ? 0 : p.z / localScale.z);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
	}
}
