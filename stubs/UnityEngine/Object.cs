// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms,
// with Unity's null semantics for destroyed objects. Not the engine; it lets the game's code run
// in a plain .NET process. Messages and scene wiring are in StandIn.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Gives only the name; Unity's ToString adds the type, as "name (Type)".
		/// </summary>
		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// The delay t is ignored here; Unity destroys the object only after t seconds.
		/// </summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (!obj) return;
			if (obj is GameObject go) StandIn.DestroyGameObject(go);
			else if (obj is Component c) StandIn.DestroyComponent(c);
			else obj.destroyed = true;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)StandIn.Clone(original, parent);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return StandIn.FindObjectsOfType<T>().FirstOrDefault();
		}

	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			StandIn.Register(this);
			// Every new object gets a RectTransform, where Unity gives a plain Transform;
			// Collider2D and RectTransform casts in these stubs rely on it.
			AddComponent<RectTransform>();
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			StandIn.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			return StandIn.AddComponent(this, type);
		}

		public T GetComponent<T>()
		{
			return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed);
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var found = new List<T>();
			StandIn.Collect(this, includeInactive, found);
			return found.ToArray();
		}

	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;
		public Transform transform => owner.transform;

		public override string name
		{
			get { return owner != null ? owner.name : base.name; }
			set { if (owner != null) owner.name = value; else base.name = value; }
		}

		public T GetComponent<T>() => owner.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

		/// <summary>What the screen dump shows of this component, or null.</summary>
		internal virtual string Describe() => null;
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				bool was = isActiveAndEnabled;
				_enabled = value;
				if (this is MonoBehaviour mb && was != isActiveAndEnabled) StandIn.EnabledChanged(mb, was);
			}
		}

		public bool isActiveAndEnabled => _enabled && !destroyed && owner != null && owner.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return StandIn.StartCoroutine(this, routine);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (var co in coroutines.ToArray()) co.Stop();
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTfm;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }

		public Transform parent
		{
			get { return parentTfm; }
			set { SetParent(value); }
		}

		public int childCount => children.Count;

		/// <summary>
		/// worldPositionStays is ignored, and position is a stored value of its own, so moving a
		/// parent doesn't move its children, unlike Unity.
		/// </summary>
		public void SetParent(Transform newParent, bool worldPositionStays = true)
		{
			if (parentTfm == newParent) return;
			bool was = gameObject.activeInHierarchy;
			if (parentTfm != null) parentTfm.children.Remove(this);
			parentTfm = newParent;
			if (newParent != null) newParent.children.Add(this);
			StandIn.ActiveChanged(gameObject, was);
		}

		public Transform GetChild(int index) => children[index];

		void SetSiblingIndex(int index)
		{
			if (parentTfm == null) return;
			parentTfm.children.Remove(this);
			parentTfm.children.Insert(Math.Max(0, Math.Min(index, parentTfm.children.Count)), this);
		}

		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public IEnumerator GetEnumerator()
		{
			// A copy, so that destroying children while walking them is safe.
			return children.ToList().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public enum Edge { Left, Bottom }

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition { get; set; }

		/// <summary>
		/// Always placed at (0,0) with sizeDelta as its size; Unity places rect around the pivot
		/// and takes the anchors into account.
		/// </summary>
		public Rect rect => new Rect(0f, 0f, sizeDelta.x, sizeDelta.y);

		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
		{
			if (edge == Edge.Left)
			{
				anchoredPosition = new Vector2(inset, anchoredPosition.y);
				sizeDelta = new Vector2(size, sizeDelta.y);
			}
			else
			{
				anchoredPosition = new Vector2(anchoredPosition.x, inset);
				sizeDelta = new Vector2(sizeDelta.x, size);
			}
		}
	}
}
