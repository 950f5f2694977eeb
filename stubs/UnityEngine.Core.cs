// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and its player loop. No renderer and no real physics: it
// runs the game's scripts the way Unity calls them, frame by frame, for a host program (see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string m_name = string.Empty;

		public virtual string name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public static implicit operator bool(Object a_object)
		{
			return !IsNull(a_object);
		}

		static bool IsNull(Object a_object)
		{
			return ReferenceEquals(a_object, null) || a_object.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}

		public static void Destroy(Object a_object)
		{
			Engine.QueueDestroy(a_object);
		}

		public static void DontDestroyOnLoad(Object a_object)
		{
			// One scene only: nothing is ever unloaded.
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Engine.Copy(source);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.SetActive(true);
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_activeSelf = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string a_name)
		{
			name = a_name;
			Engine.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform
		{
			get { return (Transform)components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_activeSelf || destroyed)
					return false;
				Transform parent = transform.parent;
				return ReferenceEquals(parent, null) || parent.gameObject.activeInHierarchy;
			}
		}

		/// <summary>Unity 4: whether the object is active in the scene.</summary>
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool a_value)
		{
			m_activeSelf = a_value;
			Engine.Refresh(this);
		}

		public void SetActiveRecursively(bool a_value)
		{
			foreach (Transform child in transform.children.ToList())
				child.gameObject.SetActiveRecursively(a_value);
			SetActive(a_value);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type a_type)
		{
			return components.FirstOrDefault(c => a_type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T[] GetComponents<T>() where T : class
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type a_type)
		{
			Component component = (Component)Activator.CreateInstance(a_type, true);
			component.owner = this;
			components.Add(component);
			Engine.components.Add(component);
			Engine.Refresh(component);
			return component;
		}

		public static GameObject FindWithTag(string a_tag)
		{
			return Engine.objects.FirstOrDefault(g => g.tag == a_tag && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string a_tag)
		{
			return FindWithTag(a_tag);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken;
		internal bool enabledState;
		internal bool started;
		internal bool m_enabled = true;

		internal void SetEnabled(bool a_value)
		{
			m_enabled = a_value;
			Engine.Refresh(this);
		}

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public Renderer renderer { get { return owner.GetComponent<Renderer>(); } }
		public Collider collider { get { return owner.GetComponent<Collider>(); } }
		public Animation animation { get { return owner.GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return owner.GetComponent<T>();
		}

		/// <summary>The components of this object and its active children, as Unity returns them.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> result = new List<T>();
			Collect(owner, result);
			return result.ToArray();
		}

		static void Collect<T>(GameObject a_object, List<T> a_result) where T : Component
		{
			if (!a_object.activeInHierarchy)
				return;
			a_result.AddRange(a_object.components.OfType<T>().Where(c => !c.destroyed));
			foreach (Transform child in a_object.transform.children)
				Collect(child.gameObject, a_result);
		}

		/// <summary>True when the component may run: Collider, Renderer and Behaviour narrow it.</summary>
		internal virtual bool IsEnabled
		{
			get { return true; }
		}

		/// <summary>Engine-side work each frame for built-in components (animation clocks).</summary>
		internal virtual void Tick()
		{
		}
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return m_enabled; }
			set { SetEnabled(value); }
		}

		internal override bool IsEnabled
		{
			get { return m_enabled; }
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal float resumeAt;
		internal int resumeFrame;
		internal bool atEndOfFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator a_routine)
		{
			return Engine.StartCoroutine(this, a_routine, null);
		}

		public Coroutine StartCoroutine(string a_methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), a_methodName, 0);
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), a_methodName);
		}

		public void StopCoroutine(string a_methodName)
		{
			Engine.coroutines.RemoveAll(c => c.owner == (object)this && c.methodName == a_methodName);
		}

		public void StopAllCoroutines()
		{
			Engine.coroutines.RemoveAll(c => c.owner == (object)this);
		}

		public void Invoke(string a_methodName, float a_time)
		{
			Engine.invokes.Add(new Engine.PendingInvoke { owner = this, methodName = a_methodName, time = Time.time + a_time, frame = Time.frameCount });
		}

		public void CancelInvoke(string a_methodName)
		{
			Engine.invokes.RemoveAll(i => i.owner == (object)this && i.methodName == a_methodName);
		}
	}

	public class Transform : Component
	{
		private Vector3 m_localPosition;
		private Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return m_localPosition; }
			set { m_localPosition = value; }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(m_parent, null) ? m_localPosition : m_parent.position + m_localPosition; }
			set { m_localPosition = ReferenceEquals(m_parent, null) ? value : value - m_parent.position; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				if (!ReferenceEquals(m_parent, null))
					m_parent.children.Remove(this);
				m_parent = value;
				if (!ReferenceEquals(value, null))
					value.children.Add(this);
				position = world;
				Engine.Refresh(gameObject);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public int GetChildCount()
		{
			return children.Count;
		}

		public Transform GetChild(int a_index)
		{
			return children[a_index];
		}
	}

	/// <summary>
	/// Host-side entry, not Unity API: holds the scene and runs frames of 1/30 s the way Unity's
	/// player loop does (Starts, trigger contacts, Update, coroutines and Invokes, end of frame,
	/// destroys).
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Waits and Invokes fall due despite the rounding of Time.time's float sum.</summary>
		const float TimeTolerance = 1e-3f;

		internal class PendingInvoke
		{
			public MonoBehaviour owner;
			public string methodName;
			public float time;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static bool s_endOfFrame;
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// <summary>Every object of the scene that is not destroyed, in the order made.</summary>
		public static IEnumerable<GameObject> Objects
		{
			get { return objects.Where(g => !g.destroyed).ToList(); }
		}

		public static void Run(float a_seconds)
		{
			for (int i = (int)Math.Round(a_seconds / FrameTime); i > 0; i--)
				Frame();
		}

		public static void Frame()
		{
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			RunStarts();
			Triggers();

			foreach (Component c in components.ToList())
			{
				if (c.enabledState && c.started)
					Send(c, "Update");
				if (c.enabledState)
					c.Tick();
			}

			foreach (Coroutine co in coroutines.ToList())
			{
				if (!co.atEndOfFrame && co.resumeFrame <= Time.frameCount && co.resumeAt <= Time.time + TimeTolerance && coroutines.Contains(co))
					Step(co);
			}

			foreach (PendingInvoke pending in invokes.ToList())
			{
				if (pending.time <= Time.time + TimeTolerance && pending.frame < Time.frameCount && invokes.Remove(pending))
					Call(pending.owner, FindMethod(pending.owner.GetType(), pending.methodName, 0), null);
			}

			// Objects made during the frame start before its end, as Room's Assemble expects.
			RunStarts();
			s_endOfFrame = true;
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.atEndOfFrame && co.resumeFrame <= Time.frameCount && coroutines.Contains(co))
					Step(co);
			}
			s_endOfFrame = false;

			List<Object> doomed = s_destroyQueue.ToList();
			s_destroyQueue.Clear();
			foreach (Object o in doomed)
				DestroyNow(o);
		}

		/// <summary>Starts the enabled scripts that have not started; the host also runs it before input.</summary>
		public static void RunStarts()
		{
			foreach (Component c in components.ToList())
			{
				if (c.enabledState && !c.started && c is MonoBehaviour)
				{
					c.started = true;
					object result = Send(c, "Start");
					if (result is IEnumerator routine)
						StartCoroutine((MonoBehaviour)c, routine, null);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour a_owner, IEnumerator a_routine, string a_methodName)
		{
			Coroutine co = new Coroutine { owner = a_owner, methodName = a_methodName };
			co.routines.Push(a_routine);
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine a_co)
		{
			a_co.atEndOfFrame = false;
			object yielded;
			try
			{
				while (true)
				{
					IEnumerator top = a_co.routines.Peek();
					if (top.MoveNext())
					{
						yielded = top.Current;
						if (yielded is IEnumerator nested)
						{
							a_co.routines.Push(nested);
							continue;
						}
						break;
					}
					a_co.routines.Pop();
					if (a_co.routines.Count == 0)
					{
						Finish(a_co);
						return;
					}
				}
			}
			catch (Exception e)
			{
				LogException(e);
				Finish(a_co);
				return;
			}

			a_co.resumeAt = 0f;
			a_co.resumeFrame = Time.frameCount + 1;
			if (yielded is WaitForSeconds wait)
				a_co.resumeAt = Time.time + wait.seconds;
			else if (yielded is WaitForEndOfFrame)
			{
				// Later in this frame, or at the end of the next when this frame's end is running.
				a_co.atEndOfFrame = true;
				a_co.resumeFrame = s_endOfFrame ? Time.frameCount + 1 : Time.frameCount;
			}
			else if (yielded is WWW www)
				www.Wait();
		}

		static void Finish(Coroutine a_co)
		{
			coroutines.Remove(a_co);
		}

		/// <summary>Brings a component's Awake/OnEnable/OnDisable state in line with its object.</summary>
		internal static void Refresh(Component c)
		{
			if (c.destroyed || c.owner == null)
				return;
			bool active = c.owner.activeInHierarchy;
			if (active && !c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake");
			}
			bool shouldRun = c.owner.activeInHierarchy && c.IsEnabled;
			if (shouldRun && !c.enabledState)
			{
				c.enabledState = true;
				Send(c, "OnEnable");
			}
			else if (!shouldRun && c.enabledState)
			{
				c.enabledState = false;
				Send(c, "OnDisable");
				if (!c.owner.activeInHierarchy)
					coroutines.RemoveAll(co => co.owner == (object)c);
			}
		}

		internal static void Refresh(GameObject a_object)
		{
			foreach (Component c in a_object.components.ToList())
				Refresh(c);
			foreach (Transform child in a_object.transform.children.ToList())
				Refresh(child.gameObject);
		}

		internal static void QueueDestroy(Object a_object)
		{
			if (!ReferenceEquals(a_object, null) && !s_destroyQueue.Contains(a_object))
				s_destroyQueue.Add(a_object);
		}

		static void DestroyNow(Object a_object)
		{
			if (a_object.destroyed)
				return;
			if (a_object is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToList())
					DestroyNow(c);
				if (!ReferenceEquals(go.transform.parent, null))
					go.transform.parent.children.Remove(go.transform);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (a_object is Component c)
			{
				if (c.enabledState)
				{
					c.enabledState = false;
					Send(c, "OnDisable");
				}
				if (c.awoken)
					Send(c, "OnDestroy");
				c.destroyed = true;
				components.Remove(c);
				coroutines.RemoveAll(co => co.owner == (object)c);
				invokes.RemoveAll(i => i.owner == (object)c);
			}
			else
			{
				a_object.destroyed = true;
			}
		}

		/// <summary>Copies an object with its children, as Instantiate does; the copy's root is inactive.</summary>
		internal static GameObject Copy(GameObject a_source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CopyTree(a_source, map);
			root.m_activeSelf = false;
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					((Component)pair.Value).m_enabled = ((Component)pair.Key).m_enabled;
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			return root;
		}

		static GameObject CopyTree(GameObject a_source, Dictionary<Object, Object> a_map)
		{
			GameObject copy = new GameObject(a_source.name);
			copy.m_activeSelf = false;
			copy.tag = a_source.tag;
			copy.transform.localPosition = a_source.transform.localPosition;
			a_map[a_source] = copy;
			a_map[a_source.transform] = copy.transform;
			foreach (Component c in a_source.components.Skip(1))
			{
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				components.Add(cc);
				a_map[c] = cc;
			}
			foreach (Transform child in a_source.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, a_map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
			}
			copy.m_activeSelf = a_source.m_activeSelf;
			return copy;
		}

		static void CopyFields(Object a_from, Object a_to, Dictionary<Object, Object> a_map)
		{
			for (Type t = a_from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0)
						continue;
					object value = f.GetValue(a_from);
					if (value is Object o && a_map.TryGetValue(o, out Object mapped))
						value = mapped;
					else if (value is Object[] array)
					{
						Object[] copy = (Object[])Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++)
							copy[i] = array[i] != null && a_map.TryGetValue(array[i], out Object m) ? m : array[i];
						value = copy;
					}
					f.SetValue(a_to, value);
				}
			}
		}

		static void Triggers()
		{
			List<Collider> live = components.OfType<Collider>().Where(c => c.enabledState && !c.destroyed).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					if (live[i].owner != live[j].owner && live[i].Overlaps(live[j]))
						now.Add((live[i], live[j]));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				string message = s_contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				SendTrigger(a, b, message);
			}
			foreach ((Collider a, Collider b) in s_contacts)
			{
				if (!now.Contains((a, b)) && a.enabledState && b.enabledState)
					SendTrigger(a, b, "OnTriggerExit");
			}
			s_contacts.Clear();
			s_contacts.UnionWith(now);
		}

		static void SendTrigger(Collider a, Collider b, string a_message)
		{
			if (a.owner.activeInHierarchy && b.owner.activeInHierarchy)
			{
				foreach (Component c in a.owner.components.ToList())
					Send(c, a_message, b);
				foreach (Component c in b.owner.components.ToList())
					Send(c, a_message, a);
			}
		}

		internal static MethodInfo FindMethod(Type a_type, string a_name, int a_arguments)
		{
			(Type, string, int) key = (a_type, a_name, a_arguments);
			if (!s_methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = a_type; t != null && method == null; t = t.BaseType)
				{
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == a_name && m.GetParameters().Length == a_arguments);
				}
				s_methods[key] = method;
			}
			return method;
		}

		static object Send(Component c, string a_message, params object[] a_arguments)
		{
			if (!(c is MonoBehaviour) || c.destroyed)
				return null;
			return Call(c, FindMethod(c.GetType(), a_message, a_arguments.Length), a_arguments);
		}

		static object Call(Component c, MethodInfo a_method, object[] a_arguments)
		{
			if (a_method == null)
				return null;
			try
			{
				return a_method.Invoke(c, a_arguments != null && a_arguments.Length > 0 ? a_arguments : null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		static void LogException(Exception e)
		{
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
