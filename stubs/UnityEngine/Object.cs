// Stand-in for the Unity engine: the objects, components and messages that the scripts use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// A destroyed object compares equal to null, as in the engine.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			return (aNull && bNull) || (object)a == b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return base.Equals(other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// A component passed here throws on the cast, whereas Unity accepts a component and keeps
		/// its game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Host.kept.Add((GameObject)target);
		}

		/// <summary>
		/// Scripts only destroy game objects; this one destroys at once, which they do not tell apart.
		/// </summary>
		public static void Destroy(Object obj)
		{
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			GameObject gameObject = (GameObject)obj;
			Host.Sleep(gameObject);
			gameObject.transform.SetParent(null);
			Host.roots.Remove(gameObject);
			Host.kept.Remove(gameObject);
			MarkDestroyed(gameObject);
		}

		private static void MarkDestroyed(GameObject gameObject)
		{
			gameObject.destroyed = true;
			foreach (Component component in gameObject.components)
			{
				component.destroyed = true;
			}
			foreach (Transform child in gameObject.transform.children)
			{
				MarkDestroyed(child.gameObject);
			}
		}

		/// <summary>
		/// Clones the object with its children and components; fields that point inside the original
		/// point at the clone. Awake and OnEnable run once the clone is in place.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			// Only a GameObject can be cloned here, while Unity also clones a component and
			// returns the copy's component. MemberwiseClone leaves lists and other reference
			// fields shared between the clone and the original, where Unity copies serialized
			// fields deeply.
			Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
			GameObject clone = Copy((GameObject)(Object)original, clones);
			foreach (Component component in clones.Values.OfType<Component>().Where(c => !(c is Transform)))
			{
				for (System.Type type = component.GetType(); type != null; type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object value = field.GetValue(component);
						if (value is Object && clones.ContainsKey((Object)value))
						{
							field.SetValue(component, clones[(Object)value]);
						}
						else if (value is Events.UnityEvent)
						{
							field.SetValue(component, new Events.UnityEvent());
						}
					}
				}
			}
			clone.transform.SetParent(parent);
			Host.Wake(clone);
			return (T)(Object)clone;
		}

		private static GameObject Copy(GameObject original, Dictionary<Object, Object> clones)
		{
			GameObject clone = new GameObject(original.name);
			clone.activeSelf = original.activeSelf;
			clones[original] = clone;
			clones[original.transform] = clone.transform;
			foreach (Component component in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)component.MemberwiseClone();
				clone.components.Add(copy);
				clones[component] = copy;
			}
			foreach (Transform child in original.transform.children)
			{
				Copy(child.gameObject, clones).transform.SetParent(clone.transform);
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public Transform transform { get; private set; }

		public bool activeSelf { get; internal set; }

		public bool activeInHierarchy
		{
			get
			{
				return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// A new object is a root of the loaded scenes, active; every transform here is a RectTransform,
		/// as the scripts only hold UI objects.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = AddComponent<RectTransform>();
			Host.roots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Hiding calls OnDisable below; showing wakes what was never woken and calls OnEnable.
		/// </summary>
		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if (wasActive && !value)
			{
				Host.Sleep(this);
			}
			else if (!wasActive && value)
			{
				Host.Wake(this);
			}
		}

		public static GameObject Find(string name)
		{
			return Host.Shown().FirstOrDefault(g => g.name == name);
		}

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				object result;
				received |= Host.Call(component, methodName, out result);
			}
			if (!received)
			{
				Debug.Log("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get
			{
				return gameObject.transform;
			}
		}

		public override string name
		{
			get
			{
				return gameObject.name;
			}
			set
			{
				gameObject.name = value;
			}
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public Vector3 localScale { get; set; }

		public Vector3 localPosition { get; set; }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Setting a null parent here leaves the object out of the scene roots, so it is no longer
		/// shown or found; in Unity it becomes a root of its scene.
		/// </summary>
		public void SetParent(Transform parent)
		{
			if (this.parent != null)
			{
				this.parent.children.Remove(this);
			}
			this.parent = parent;
			if (parent != null)
			{
				parent.children.Add(this);
				Host.roots.Remove(gameObject);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }

		public Vector2 sizeDelta { get; set; }
	}

	public class MonoBehaviour : Component
	{
		internal bool woken;

		internal bool enabledNow;

		public void StartCoroutine(IEnumerator routine)
		{
			Host.StartCoroutine(this, routine);
		}

		public void StartCoroutine(string methodName)
		{
			object routine;
			Host.Call(this, methodName, out routine);
			StartCoroutine((IEnumerator)routine);
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(InvokeLater(methodName, time));
		}

		private IEnumerator InvokeLater(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			object result;
			Host.Call(this, methodName, out result);
		}
	}
}
