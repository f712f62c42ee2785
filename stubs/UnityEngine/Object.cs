// Stand-in for the Unity engine (UnityEngine 4.x), not Unity itself: objects, components and the
// copies that Instantiate makes, with only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		// Puts a copy of the original's GameObject, with its components, into the scene and returns
		// the copy's counterpart of the original. References that the original held to its own
		// object or components point at the copy's.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var copy = new GameObject(source.name + "_" + ++Engine.Copies);
			var counterparts = new Dictionary<Object, Object> { { source, copy } };
			copy.components.Clear();
			foreach (Component part in source.components)
			{
				var clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				counterparts[part] = clone;
				copy.components.Add(clone);
			}
			foreach (Component clone in copy.components)
			{
				for (Type type = clone.GetType(); type != typeof(Object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.GetValue(clone) is Object held && counterparts.TryGetValue(held, out Object counterpart))
						{
							field.SetValue(clone, counterpart);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Objects.Add(copy);
			Engine.Fired.Add(copy.transform);
			return counterparts[original];
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	// Transforms have no parents here, so an object's local position is its position.
	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }

		// Moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			localPosition = localPosition + rotation * translation;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Calls a message such as Start or Update by name, as Unity does; a script without it is
		// passed over.
		internal void Send(string message, params object[] arguments)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(this, arguments);
			}
		}
	}
}
