// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour and HideInInspector.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// A destroyed object compares equal to null and is false, as in Unity.
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = Alive(a), bAlive = Alive(b);
			if (!aAlive || !bAlive) return aAlive == bAlive;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && !Alive(this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		// Takes effect at the end of the current frame (at once outside a frame).
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		readonly Transform ownTransform;

		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.go = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get { return ownTransform; } }
		internal bool activeInHierarchy { get { return activeSelfFlag && (ownTransform.parentTransform == null || ownTransform.parentTransform.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.Sync(this);
		}

		// Sets this object and every descendant active or inactive.
		public void SetActiveRecursively(bool state)
		{
			foreach (GameObject go in Engine.Subtree(this)) go.activeSelfFlag = state;
			Engine.Sync(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T) return (T)c;
			return null;
		}

		// A MonoBehaviour gets Awake (and OnEnable) right away when the object is active.
		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			c.go = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour) Engine.SyncBehaviour((MonoBehaviour)this);
			}
		}
	}

	// Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy and OnTriggerEnter are
	// found by name (any visibility) and called by the engine (see Engine in EngineHost.cs).
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enableCalled, started;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
