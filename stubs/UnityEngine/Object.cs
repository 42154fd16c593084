// Stand-in for the game engine (UnityEngine), not the engine itself: objects, components, behaviours
// and the transform hierarchy, with only the members that the game's scripts and the example use.
// Host.cs runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// A destroyed object tests false and equals null, as in the engine.
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool noA = !a, noB = !b;
			return noA || noB ? noA && noB : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && !this;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

		public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = Host.Copy((GameObject)original);
			copy.transform.position = position;
			copy.transform.localRotation = rotation;
			Host.AwakeAll(copy);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public AudioSource audio => gameObject.audio;
		public Camera camera => gameObject.camera;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.invokes.Add(new Host.Pending(this, methodName, Host.time + time, repeatRate));
		public void CancelInvoke() => Host.invokes.RemoveAll(p => p.owner == this);
		public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(p => p.owner == this && p.method == methodName);
		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Call(this, methodName));
		public void StartCoroutine(IEnumerator routine) => Host.Begin(new Host.Routine { owner = this, steps = routine });
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Host.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => active = value;

		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();

		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;

		public T AddComponent<T>() where T : Component
		{
			var component = (T)Activator.CreateInstance(typeof(T), true);
			Attach(component);
			if (!Host.loading && activeInHierarchy)
				Host.Awake(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			// The name is copied only when the component is attached, so a later change to the
			// object's name does not reach its components. In the engine, a component's name
			// always reads its object's current name.
			component.name = name;
			components.Add(component);
		}

		/// <summary>Active objects by name, or by a path "A/B" matched against the end of their hierarchy path.</summary>
		public static GameObject Find(string name) =>
			Host.Scene.FirstOrDefault(go => go.activeInHierarchy && ("/" + go.transform.Path).EndsWith("/" + name));
	}

	/// <summary>World position is the parent's plus the local one; rotation and scale do not carry to children.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				var world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
		public Vector3 up => localRotation * Vector3.up;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		internal string Path => parentTransform == null ? gameObject.name : parentTransform.Path + "/" + gameObject.name;

		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			localRotation = turn * localRotation;
		}
	}
}
