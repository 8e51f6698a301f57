// Stand-in for Unity's UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour, coroutine yields and attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int ids;
		int id = ++ids;
		string objName = "";
		internal bool destroyed;

		public virtual string name { get => objName; set => objName = value; }
		public int GetInstanceID() => id;
		internal virtual bool Alive => !destroyed;
		static bool Dead(Object o) => o is null || !o.Alive;

		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);
		public override bool Equals(object o) => o is Object u ? this == u : o is null && Dead(this);
		public override int GetHashCode() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal Object CopyAsset() { var o = (Object)MemberwiseClone(); o.id = ++ids; o.destroyed = false; return o; }

		public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, true);
		public static void Destroy(Object obj) => Host.ScheduleDestroy(obj, 0);
		public static void Destroy(Object obj, float t) => Host.ScheduleDestroy(obj, t);
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			// The root of the hierarchy is marked even when target is a child, unlike Unity, which
			// only accepts root objects.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal readonly Transform tf;
		internal bool active = true, tmpl, blank, keep;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool template)
		{
			this.name = name;
			tmpl = template;
			// Every object gets a RectTransform, unlike Unity, which gives a plain Transform to
			// objects outside UI.
			tf = new RectTransform();
			Attach(tf);
			if (!tmpl) Host.objects.Add(this);
		}

		public Transform transform => tf;
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (tf.p == null || tf.p.go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) RefreshTree();
		}

		internal void RefreshTree()
		{
			foreach (var c in comps.ToArray()) if (c is MonoBehaviour b) Host.Refresh(b);
			foreach (var k in tf.kids.ToArray()) k.go.RefreshTree();
		}

		internal void Attach(Component c)
		{
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour b && !tmpl) Host.Register(b);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			if (typeof(Transform).IsAssignableFrom(t)) return tf;
			var c = (Component)Cloner.New(t);
			Attach(c);
			if (c is MonoBehaviour b) Host.Refresh(b);
			return c;
		}

		static bool AutoAdds(Type t) => t.Assembly == typeof(Object).Assembly && !t.IsAbstract && typeof(Component).IsAssignableFrom(t)
			&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);

		public Component GetComponent(Type t)
		{
			foreach (var c in comps) if (t.IsInstanceOfType(c)) return c;
			// On blank placeholder objects, a missing concrete engine component is added and
			// returned. Unity would return null.
			return blank && AutoAdds(t) ? AddComponent(t) : null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(l, includeInactive, true);
			if (l.Count > 0) return l[0];
			return blank && AutoAdds(typeof(T)) ? (T)(object)GetComponent(typeof(T)) : default;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(l, includeInactive, false);
			return l.ToArray();
		}
		void Collect<T>(List<T> l, bool inactive, bool first)
		{
			if (!inactive && !activeInHierarchy) return;
			foreach (var c in comps) if (c is T t) { l.Add(t); if (first) return; }
			foreach (var k in tf.kids) { k.go.Collect(l, inactive, first); if (first && l.Count > 0) return; }
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.tf;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		internal override bool Alive => !destroyed && go is not null && !go.destroyed;

		public Component GetComponent(Type t) => go.GetComponent(t);
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get => m_Enabled;
			set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour b && go != null) Host.Refresh(b); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnabled, started, deferred;

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCo(this, routine);
		public Coroutine StartCoroutine(string methodName)
		{
			var m = Host.Method(GetType(), methodName, 0) ?? throw new MissingMethodException(GetType().Name, methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopAllCoroutines() => Host.StopCos(this);
		public void Invoke(string methodName, float time)
		{
			if (Host.Method(GetType(), methodName, 0) == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else Host.invokes.Add(new Host.Inv { b = this, m = methodName, at = Time.time + time });
		}
		public void CancelInvoke() => Host.invokes.RemoveAll(i => i.b == (object)this);
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal bool done, eof;
		internal int frame;
		internal float at;
		internal Coroutine wait;
	}
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public class WaitForSecondsRealtime { internal float s; public WaitForSecondsRealtime(float time) { s = time; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	/// <summary>
	/// Always reports done, unlike Unity, which tracks the load's progress.
	/// </summary>
	public sealed class AsyncOperation : YieldInstruction { public bool isDone => true; }

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
