// Stand-in for the Unity engine's player loop: the control class that a test or driver uses to
// run frames (Time, Start, Update, coroutines), to set the keys and mouse that Input reads, and to
// print the active UI as text (the screen). It also sends Unity's messages (Awake, OnEnable,
// Start, Update, OnDisable, OnDestroy) found by reflection, and wires a component's serialised
// fields as a scene would (a child object made for a UI graphic also gets a LayoutElement). No
// game file uses this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class StandIn
	{
		public const float FrameStep = 0.05f;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static readonly Stack<Type> wiring = new Stack<Type>();

		internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
		internal static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

		public static Vector3 mousePosition { get; set; }

		// ---- devices ------------------------------------------------------------------------

		/// <summary>The key goes down now; Input.GetKeyDown sees it until the end of the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysHeld.Add(key);
			keysDown.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			keysHeld.Remove(key);
		}

		/// <summary>A mouse button (0 left, 1 right) is clicked; Input sees it until the end of the next frame.</summary>
		public static void ClickMouseButton(int button)
		{
			mouseButtonsDown.Add(button);
			mouseButtonsUp.Add(button);
		}

		/// <summary>A mouse button goes down and stays held (a drag) until ReleaseMouseButton.</summary>
		public static void PressMouseButton(int button)
		{
			mouseButtonsDown.Add(button);
		}

		public static void ReleaseMouseButton(int button)
		{
			mouseButtonsUp.Add(button);
		}

		/// <summary>The driver has built a scene's objects: tells the game, as Unity does once a scene has loaded.</summary>
		public static void SceneLoaded(string sceneName)
		{
			SceneManagement.SceneManager.RaiseSceneLoaded(sceneName);
		}

		// ---- frames -------------------------------------------------------------------------

		/// <summary>Runs one frame: Time advances, Start then Update on active behaviours, then coroutines.</summary>
		public static void Frame()
		{
			Time.time += FrameStep;
			Time.frameCount++;
			var behaviours = AllBehaviours().ToList();
			foreach (var mb in behaviours)
			{
				if (mb.isActiveAndEnabled && !mb.started)
				{
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach (var mb in behaviours)
			{
				if (mb.isActiveAndEnabled && mb.started) Send(mb, "Update");
			}
			foreach (var mb in AllBehaviours().ToList())
			{
				foreach (var co in mb.coroutines.ToList()) co.Step();
			}
			keysDown.Clear();
			mouseButtonsDown.Clear();
			mouseButtonsUp.Clear();
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Frame();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Seconds(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 0.0001f) Frame();
		}

		static IEnumerable<MonoBehaviour> AllBehaviours()
		{
			return objects.ToList().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(c => !c.destroyed);
		}

		// ---- the screen ---------------------------------------------------------------------

		/// <summary>The active UI under an object as indented text: names, labels, toggles, buttons.</summary>
		public static string Screen(GameObject root)
		{
			var sb = new StringBuilder();
			Write(root, 0, sb);
			return sb.ToString();
		}

		/// <summary>Every active root object and what is under it.</summary>
		public static string Screen()
		{
			var sb = new StringBuilder();
			foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) Write(go, 0, sb);
			return sb.ToString();
		}

		static void Write(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			sb.Append(' ', depth * 2).Append(go.name);
			foreach (var c in go.components)
			{
				string shown = c.Describe();
				if (shown != null) sb.Append(' ').Append(shown);
			}
			sb.AppendLine();
			foreach (Transform child in go.transform) Write(child.gameObject, depth + 1, sb);
		}

		// ---- objects and messages -----------------------------------------------------------

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<T> FindObjectsOfType<T>()
		{
			return objects.ToList().Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !c.destroyed).OfType<T>();
		}

		internal static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in go.transform) Collect(child.gameObject, includeInactive, found);
		}

		static void Send(MonoBehaviour mb, string message)
		{
			var type = mb.GetType();
			if (!messages.TryGetValue((type, message), out var method))
			{
				for (var t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				messages[(type, message)] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in one message is logged and the loop goes on.
				Debug.LogException(e.InnerException);
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (var t in new[] { req.m_Type0, req.m_Type1 })
				{
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
				}
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Wire(mb);
				if (go.activeInHierarchy) Wake(mb);
			}
			return c;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (mb.isActiveAndEnabled) Send(mb, "OnEnable");
		}

		/// <summary>Sends the messages that follow an object being shown or hidden, here or through a parent.</summary>
		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (wasActive == now) return;
			foreach (var mb in Tree(go, true).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
			{
				if (mb.destroyed) continue;
				if (now)
				{
					Wake(mb);
				}
				else
				{
					if (mb.enabled && mb.awoken) Send(mb, "OnDisable");
					mb.StopAllCoroutines();
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool wasActive)
		{
			if (!wasActive) Wake(mb);
			else if (mb.awoken) Send(mb, "OnDisable");
		}

		/// <summary>The object and its children; with activeOnly, only those whose own flag lets the change reach them.</summary>
		static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly = false)
		{
			yield return go;
			foreach (Transform child in go.transform)
			{
				if (activeOnly && !child.gameObject.active) continue;
				foreach (var o in Tree(child.gameObject, activeOnly)) yield return o;
			}
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy) go.SetActive(false);
			foreach (var o in Tree(go).ToList())
			{
				foreach (var mb in o.components.OfType<MonoBehaviour>().Where(m => m.awoken && !m.destroyed)) Send(mb, "OnDestroy");
				foreach (var c in o.components) c.destroyed = true;
				o.destroyed = true;
				objects.Remove(o);
			}
			if (go.transform.parentTfm != null) go.transform.parentTfm.children.Remove(go.transform);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.isActiveAndEnabled) Send(mb, "OnDisable");
				mb.StopAllCoroutines();
				if (mb.awoken) Send(mb, "OnDestroy");
			}
			c.destroyed = true;
			c.owner.components.Remove(c);
		}

		// ---- scene wiring -------------------------------------------------------------------

		static IEnumerable<FieldInfo> SerialisedFields(Type type)
		{
			for (var t = type; t != null && t.Assembly != typeof(StandIn).Assembly; t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly) yield return f;
				}
			}
		}

		/// <summary>Fills a new component's empty serialised fields as a scene or prefab would have them.</summary>
		static void Wire(MonoBehaviour mb)
		{
			var go = mb.gameObject;
			wiring.Push(mb.GetType());
			try
			{
				foreach (var f in SerialisedFields(mb.GetType()))
				{
					if (f.GetValue(mb) != null) continue;
					var type = f.FieldType;
					if (type.IsArray)
					{
						f.SetValue(mb, Array.CreateInstance(type.GetElementType(), 0));
					}
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(mb, Activator.CreateInstance(type));
					}
					else if (type == typeof(GameObject))
					{
						f.SetValue(mb, Child(go, f.Name));
					}
					else if (type == typeof(Sprite) || type == typeof(Texture) || type == typeof(Texture2D))
					{
						f.SetValue(mb, type == typeof(Sprite) ? (object)new Sprite() : new Texture2D(1, 1));
					}
					else if (typeof(Transform).IsAssignableFrom(type))
					{
						f.SetValue(mb, Child(go, f.Name).transform);
					}
					else if (typeof(Component).IsAssignableFrom(type))
					{
						Component near = Nearest(go, type, mb);
						if (near == null && !type.IsAbstract && !wiring.Any(t => type.IsAssignableFrom(t)))
						{
							var child = Child(go, f.Name);
							near = AddComponent(child, type);
							// A graphic inside a layout carries a layout element.
							if (near is UI.Graphic) child.AddComponent<UI.LayoutElement>();
						}
						f.SetValue(mb, near);
					}
				}
			}
			finally
			{
				wiring.Pop();
			}
		}

		static GameObject Child(GameObject parent, string name)
		{
			var child = new GameObject(name);
			child.transform.SetParent(parent.transform);
			return child;
		}

		static Component Nearest(GameObject go, Type type, Component self)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				var c = t.gameObject.components.FirstOrDefault(x => x != self && !x.destroyed && type.IsInstanceOfType(x));
				if (c != null) return c;
			}
			return null;
		}

		// ---- Instantiate --------------------------------------------------------------------

		internal static Object Clone(Object original, Transform parent)
		{
			var source = original is Component oc ? oc.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			var copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList())
			{
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
			}
			copy.transform.SetParent(parent);
			copy.SetActive(source.activeSelf);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name);
			copy.active = false;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Skip(1))
			{
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform)
			{
				var childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform);
				childCopy.active = child.gameObject.active;
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			var type = from.GetType();
			var fields = SerialisedFields(type).Concat(
				type.Assembly == typeof(StandIn).Assembly ? StandInState(type) : Enumerable.Empty<FieldInfo>());
			foreach (var f in fields)
			{
				// Unity does not serialise dictionaries, sets, queues or delegates: the copy keeps its own.
				var ft = f.FieldType;
				if (typeof(Delegate).IsAssignableFrom(ft) || (ft.IsGenericType && ft.GetGenericTypeDefinition() != typeof(List<>)))
				{
					continue;
				}
				var value = f.GetValue(from);
				if (value is Object o && map.TryGetValue(o, out var mapped)) value = mapped;
				else if (value is IList list && (f.FieldType.IsArray || f.FieldType.IsGenericType))
				{
					var copyList = f.FieldType.IsArray ? (IList)Array.CreateInstance(f.FieldType.GetElementType(), list.Count) : (IList)Activator.CreateInstance(f.FieldType);
					for (int i = 0; i < list.Count; i++)
					{
						var item = list[i] is Object io && map.TryGetValue(io, out var m) ? m : list[i];
						if (f.FieldType.IsArray) copyList[i] = item; else copyList.Add(item);
					}
					value = copyList;
				}
				f.SetValue(to, value);
			}
		}

		/// <summary>The plain values a stand-in widget keeps (texts, states, sizes), copied by Instantiate.</summary>
		static IEnumerable<FieldInfo> StandInState(Type type)
		{
			for (var t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var ft = f.FieldType;
					if (ft.IsPrimitive || ft.IsEnum || ft == typeof(string) || ft == typeof(Vector2) || ft == typeof(Vector3) || ft == typeof(Color)) yield return f;
				}
			}
		}

		// ---- coroutines ---------------------------------------------------------------------

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(owner, routine);
			owner.coroutines.Add(co);
			co.Step();
			return co;
		}
	}
}
