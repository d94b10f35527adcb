// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// only what the scripts call. Messages are found by reflection, private methods included.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object counts as false, as in the engine.
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		// Clones the object with its children; references inside the clone point at the clone's parts.
		public static T Instantiate<T>(T original) where T : Object
		{
			var component = original as Component;
			var source = component != null ? component.gameObject : original as GameObject;
			var map = new Dictionary<Object, Object>();
			Engine.Clone(source, map).name += "(Clone)";
			Engine.Relink(map);
			return (T)map[original];
		}

		/// <summary>
		/// Takes effect at once, unlike Unity, which destroys objects only after the current Update
		/// loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			var go = obj as GameObject;
			if (go != null) {
				go.transform.SetParent(null);
				Engine.DestroyTree(go);
			} else if (obj is Component) {
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
			}
		}

		internal Object CloneFields()
		{
			// MemberwiseClone copies fields shallowly, so a clone shares lists and other plain
			// objects with its original, unlike Unity's Instantiate, which copies serialized
			// fields by value.
			return (Object)MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Sends no OnEnable or OnDisable, unlike Unity.
			active = value;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) {
				if (c is T) {
					return c as T;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Call(c, "Awake");
			return c;
		}

		// Finds an active object by name.
		public static GameObject Find(string name)
		{
			foreach (var go in Engine.objects) {
				if (go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (var c in components.ToArray()) {
				if (c is MonoBehaviour) {
					received |= Engine.Call(c, methodName, value);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : class
		{
			return gameObject.GetComponent<T>();
		}

		// Engine work for the frame (animation time and the like).
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver,
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
