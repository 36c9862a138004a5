// Stand-in for the game engine (UnityEngine): scene objects and their components, written from
// what src/ calls. Every object made is in the scene that Engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf = true;
		public List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag here; Unity also calls OnEnable or OnDisable on the object's scripts.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public bool CompareTag(string value)
		{
			return tag == value;
		}

		/// <summary>
		/// Awake waits for the next Engine.Frame here, whereas Unity calls it inside AddComponent
		/// on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		// Calls the method by name on each MonoBehaviour of this object that has one.
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				MethodInfo method = component is MonoBehaviour ? Engine.Method(component, methodName) : null;
				// A missing method passes silently here; Unity by default logs a no-receiver
				// error.
				if (method != null)
					method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Component
	{
		public GameObject gameObject;

		public virtual Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }

		public bool CompareTag(string value)
		{
			return gameObject.CompareTag(value);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Coroutine { owner = this, routine = routine });
		}
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		/// <summary>
		/// These are separate fields here, so moving a parent does not move its children; Unity
		/// derives position from the parents.
		/// </summary>
		public Vector3 position, localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		List<Transform> children = new List<Transform>();

		public override Transform transform { get { return this; } }

		// World rotation: the parents' rotations turn their children with them.
		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Quaternion world = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				rotation = world;
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			Quaternion turn = Quaternion.Euler(x, y, z);
			rotation = relativeTo == Space.World ? turn * rotation : rotation * turn;
		}

		// Turns the forward axis (z) towards the point, keeping world up.
		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			if (d == new Vector3(0, 0, 0))
				return;
			float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
			float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
			rotation = Quaternion.Euler(pitch, yaw, 0);
		}
	}
}
