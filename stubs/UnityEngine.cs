// Stand-in for the Unity engine, which does not exist here and is not rebuilt. It holds only the
// members that the game's scripts call, written from those callers, so that they build and run.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Copies a GameObject with its children and all their components, field by field. A field
		/// that points at an object inside the original hierarchy points at that object's copy.
		/// </summary>
		public static GameObject Instantiate(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(original, null, copies);

			foreach(KeyValuePair<Object, Object> pair in copies)
			{
				for(Type type = pair.Key.GetType(); type != null; type = type.BaseType)
				{
					foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if(field.IsDefined(typeof(NonSerializedAttribute), false))
						{
							continue;
						}
						object value = field.GetValue(pair.Key);
						Object copiedValue;
						if(value is Object && copies.TryGetValue((Object)value, out copiedValue))
						{
							value = copiedValue;
						}
						// Unlike Unity, which copies only serialized fields and gives the clone
						// its own serialized lists, this copies private fields as well and leaves
						// lists and other references shared with the original.
						field.SetValue(pair.Value, value);
					}
				}
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CopyHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(original.name);
			copy.transform.SetParent(parent, false);
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach(Component component in original.m_Components)
			{
				if(component != original.transform)
				{
					Component componentCopy = (Component)Activator.CreateInstance(component.GetType(), true);
					copy.Attach(componentCopy);
					copies[component] = componentCopy;
				}
			}
			foreach(Transform child in original.transform.m_Children)
			{
				CopyHierarchy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Unlike Unity, which destroys the object at the end of the frame, this only detaches it
		/// and drops it from the scene list, so it and its components stay usable.
		/// </summary>
		public static void Destroy(GameObject obj)
		{
			obj.transform.SetParent(null, false);
			GameObject.m_SceneObjects.Remove(obj);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> m_SceneObjects = new List<GameObject>();

		[NonSerialized]
		internal List<Component> m_Components = new List<Component>();
		public string name;
		bool m_bActive = true;

		public GameObject(string name)
		{
			this.name = name;
			// Unity gives a new GameObject a plain Transform; every object here gets a
			// RectTransform.
			Attach(new RectTransform());
			m_SceneObjects.Add(this);
		}

		public Transform transform
		{
			get { return (Transform)m_Components[0]; }
		}

		public bool activeSelf
		{
			get { return m_bActive; }
		}

		public void SetActive(bool value)
		{
			m_bActive = value;
		}

		internal void Attach(Component component)
		{
			component.m_GameObject = this;
			m_Components.Add(component);
		}

		public T GetComponent<T>()
		{
			foreach(Component component in m_Components)
			{
				if(component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		/// <summary>
		/// "/Name" finds the scene's root object of that name.
		/// </summary>
		public static GameObject Find(string path)
		{
			foreach(GameObject obj in m_SceneObjects)
			{
				// Unity's Find skips inactive objects; this one returns them too.
				if(obj.transform.parent == null && "/" + obj.name == path)
				{
					return obj;
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the named method, private or public, on each MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach(Component component in m_Components.ToArray())
			{
				MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				// Unity logs an error when no component has the method; this does nothing then.
				if(component is MonoBehaviour && method != null)
				{
					method.Invoke(component, null);
				}
			}
		}
	}

	public class Component : Object
	{
		[NonSerialized]
		internal GameObject m_GameObject;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		[NonSerialized]
		Transform m_Parent;
		[NonSerialized]
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;

		public Transform parent
		{
			get { return m_Parent; }
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if(m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = parent;
			if(parent != null)
			{
				parent.m_Children.Add(this);
			}
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public static Vector3 zero
		{
			get { return new Vector3(); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Screen
	{
		// The window's width in pixels, a setting of this stand-in.
		public static int width = 1920;
	}

	public static class Mathf
	{
		public static int Abs(int value)
		{
			return Math.Abs(value);
		}
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color;
	}

	public class Text : Graphic
	{
		const float k_LineHeight = 16.0f;

		public string text = string.Empty;

		/// <summary>
		/// The height the text needs: its line count times the line height.
		/// </summary>
		public float preferredHeight
		{
			get { return (text == string.Empty) ? 0 : text.Split('\n').Length * k_LineHeight; }
		}
	}

	public class HorizontalLayoutGroup : Behaviour
	{
	}

	public class ScrollRect : Behaviour
	{
		public float scrollSensitivity;
		public float horizontalNormalizedPosition;
	}

	public class LayoutElement : Behaviour
	{
		public float minWidth;
	}
}
