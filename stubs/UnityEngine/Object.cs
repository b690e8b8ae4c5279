// Stand-in for the Unity engine: its objects, components and scripts' base class, doing what Unity does for
// the members the game calls (Instantiate, Destroy, SendMessage, GetComponent, coroutines and timers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// Like Unity, an object tests false once it is destroyed.
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		// Clones the object with its children and components; references inside the clone point at the clone's own parts.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)original).Copy(map);
			foreach (Object part in map.Values)
				if (part is Component component) Relink(component, map);
			clone.name = original.name + "(Clone)";
			clone.transform.parent_ = null;
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// The object goes at the end of the frame, as in Unity.
		public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

		internal Object Copy() => (Object)MemberwiseClone();

		static void Relink(Component component, Dictionary<Object, Object> map)
		{
			if (component is MonoBehaviour script) script.awoken = script.started = false;
			for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(component);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(component, mapped);
					else if (value is List<Transform> list) f.SetValue(component, list.ConvertAll(child => (Transform)map[child]));
					else if (value is Object[] array)
					{
						var copy = (Object[])array.Clone();
						for (int i = 0; i < copy.Length; i++)
							if (copy[i] != null && map.TryGetValue(copy[i], out Object element)) copy[i] = element;
						f.SetValue(component, copy);
					}
				}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);

		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			foreach (Component c in components)
				if (c is T t) found.Add(t);
			foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		// Calls the method on every script of the object; one that returns IEnumerator starts as a coroutine.
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour script && script.Call(methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

		public static GameObject Find(string name) => Engine.objects.Find(g => g.name == name && g.activeInHierarchy);

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			var clone = (GameObject)base.Copy();
			map[this] = clone;
			clone.components = components.ConvertAll(c => (Component)(map[c] = c.Copy()));
			clone.transform = (Transform)map[transform];
			Engine.objects.Add(clone);
			foreach (Transform child in transform) child.gameObject.Copy(map);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.time + time, every = repeatRate });

		public static void print(object message) => Console.WriteLine(message);

		// Calls a method of the script by name, with the value where it takes one; false when the script has none.
		internal bool Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return false;
			ParameterInfo[] parameters = method.GetParameters();
			object result = null;
			try
			{
				result = method.Invoke(this, parameters.Length == 0 ? null : new[] { Convert.ChangeType(value, parameters[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			if (result is IEnumerator routine) StartCoroutine(routine);
			return true;
		}
	}
}
