// Stand-in for Unity's player loop (the host drives it: Host.Step), Time, Input, Screen, KeyCode and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The host's controls: frames, input, physics contacts, lookup, pause, reset.</summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> mbs = new List<MonoBehaviour>();
		internal static readonly List<Inv> invokes = new List<Inv>();
		static readonly List<Coroutine> cos = new List<Coroutine>();
		static readonly List<(Object o, float at, bool now)> destroys = new List<(Object, float, bool)>();
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int deferDepth;
		static bool pastEof;
		internal static bool inFrame;
		internal static string pendingScene;
		const float Eps = 1e-4f;
		internal class Inv { internal MonoBehaviour b; internal string m; internal float at; }

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get; internal set; }
		/// <summary>Exceptions thrown by scripts' messages, coroutines and invokes (logged, the frame goes on, as in Unity).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();

		/// <summary>One frame of dt seconds.</summary>
		public static void Step(float dt)
		{
			Time.frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			inFrame = true;
			pastEof = false;
			try
			{
				for (int i = 0; i < mbs.Count; i++)
				{
					var b = mbs[i];
					if (!b.started && b.onEnabled && b.Alive) { b.started = true; Send(b, "Start"); }
				}
				var snap = mbs.ToArray();
				// FixedUpdate runs exactly once per frame here, with Time.deltaTime still the
				// frame's dt; Unity runs it on a fixed timestep, zero or more times a frame.
				foreach (var b in snap) if (b.started && b.onEnabled && b.Alive) Send(b, "FixedUpdate");
				// LateUpdate is never sent in this stub, while Unity calls it after every frame's
				// Update.
				foreach (var b in snap) if (b.started && b.onEnabled && b.Alive) Send(b, "Update");
				RunCos(false);
				foreach (var i in invokes.OrderBy(i => i.at).ToArray())
				{
					if (Time.time < i.at - Eps || !invokes.Remove(i)) continue;
					if (i.b.Alive) Call(Method(i.b.GetType(), i.m, 0), i.b, null);
				}
				DG.Tweening.DOTween.Tick(dt);
				pastEof = true;
				RunCos(true);
				foreach (var d in destroys.ToArray())
					if (d.now || Time.time >= d.at - Eps) { destroys.Remove(d); DestroyNow(d.o); }
				if (pendingScene != null) { var s = pendingScene; pendingScene = null; SceneManager.Load(s); }
			}
			finally
			{
				inFrame = false;
				Input.down = Input.up = false;
				Input.keys.Clear();
				objects.RemoveAll(g => g.destroyed);
				mbs.RemoveAll(b => !b.Alive);
				cos.RemoveAll(c => c.done);
			}
		}

		/// <summary>Mouse button 0 goes down at pos (down next frame, held after).</summary>
		public static void Press(Vector2 pos) { Input.mousePosition = pos; Input.down = Input.held = true; }
		public static void Drag(Vector2 pos) { Input.mousePosition = pos; }
		/// <summary>Mouse button 0 comes up at pos (up next frame, not held).</summary>
		public static void Release(Vector2 pos) { Input.mousePosition = pos; Input.up = true; Input.held = false; }
		/// <summary>GetKeyDown(k) is true for the next frame.</summary>
		public static void Key(KeyCode k) { Input.keys.Add(k); }

		/// <summary>OnCollisionEnter(Collision) on target's scripts, the collision being with other.</summary>
		public static void Collide(GameObject target, GameObject other) { SendAll(target, "OnCollisionEnter", new Collision(other)); }
		/// <summary>OnTriggerEnter(Collider) on target's scripts with other's Collider (one is added if it has none).</summary>
		public static void Trigger(GameObject target, GameObject other) { SendAll(target, "OnTriggerEnter", Collision.ColliderOf(other)); }

		/// <summary>Scene components of type t, active or not, in creation order.</summary>
		public static List<Component> FindAll(Type t)
		{
			var l = new List<Component>();
			foreach (var g in objects) if (!g.destroyed) l.AddRange(g.comps.Where(t.IsInstanceOfType));
			return l.OrderBy(c => c.GetInstanceID()).ToList();
		}
		public static List<T> FindAll<T>() => FindAll(typeof(T)).Cast<T>().ToList();

		/// <summary>OnApplicationPause(paused) to every active script.</summary>
		public static void Pause(bool paused) { foreach (var b in mbs.ToArray()) if (b.awoken && b.Alive && b.go.activeInHierarchy) Send(b, "OnApplicationPause", paused); }

		/// <summary>For tests: everything destroyed (silently) and every engine state cleared.</summary>
		public static void Reset()
		{
			foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
			objects.Clear(); mbs.Clear(); cos.Clear(); invokes.Clear(); destroys.Clear(); deferred.Clear();
			deferDepth = 0; pendingScene = null; inFrame = false;
			Time.time = Time.deltaTime = 0; Time.frameCount = 0;
			Input.mousePosition = Vector3.zero; Input.down = Input.up = Input.held = false; Input.keys.Clear();
			DG.Tweening.DOTween.Clear();
			Resources.Clear();
			SceneManager.scenes.Clear();
			Social.Active = null;
			QuitRequested = false;
			Errors.Clear();
			EventSystems.EventSystem.current = null;
			Application.systemLanguage = SystemLanguage.English;
		}

		internal static string DataDir
		{
			get
			{
				var d = Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
				if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "HelixTower");
				Directory.CreateDirectory(d);
				return d;
			}
		}

		// ---- scripts' messages ----
		internal static MethodInfo Method(Type t, string name, int argc)
		{
			if (methods.TryGetValue((t, name, argc), out var m)) return m;
			for (var x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(i => i.Name == name && i.GetParameters().Length == argc && !i.IsGenericMethodDefinition);
			return methods[(t, name, argc)] = m;
		}
		internal static void Send(MonoBehaviour b, string name, params object[] args)
		{
			var m = Method(b.GetType(), name, args.Length);
			if (m == null && args.Length > 0) { m = Method(b.GetType(), name, 0); args = null; }
			if (m != null && Call(m, b, args) is IEnumerator e) StartCo(b, e);
		}
		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Fail(e); return null; }
		}
		internal static void Fail(Exception e) { Errors.Add(e); Console.Error.WriteLine(e); }
		static void SendAll(GameObject target, string name, object arg)
		{
			// Only the target's scripts get the message; Unity sends collision and trigger
			// messages to the scripts of both objects.
			if (target.activeInHierarchy)
				foreach (var c in target.comps.ToArray()) if (c is MonoBehaviour b && b.awoken && b.Alive) Send(b, name, arg);
		}

		// ---- life cycle ----
		internal static void Register(MonoBehaviour b)
		{
			mbs.Add(b);
			if (deferDepth > 0) { b.deferred = true; deferred.Add(b); }
		}

		/// <summary>Brings a script's Awake/OnEnable/OnDisable up to date with its object's state.</summary>
		internal static void Refresh(MonoBehaviour b, bool dying = false)
		{
			var g = b.go;
			bool On() => !dying && !b.destroyed && !g.destroyed && !g.tmpl && !b.deferred && g.activeInHierarchy;
			if (On() && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
			if (On() && b.enabled) { if (!b.onEnabled) { b.onEnabled = true; Send(b, "OnEnable"); } }
			else if (b.onEnabled) { b.onEnabled = false; Send(b, "OnDisable"); }
			if (dying || !g.activeInHierarchy) StopCos(b);
		}

		/// <summary>Runs a scene builder; Awake/OnEnable of what it creates come after it returns, in creation order.</summary>
		internal static void Build(Action build)
		{
			deferDepth++;
			try { build(); }
			finally { deferDepth--; }
			if (deferDepth > 0) return;
			var list = deferred.ToArray();
			deferred.Clear();
			foreach (var b in list) b.deferred = false;
			foreach (var b in list) Refresh(b);
		}

		internal static void ScheduleDestroy(Object o, float t) { if (!(o is null)) destroys.Add((o, Time.time + t, t <= 0)); }

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				var all = new List<GameObject>();
				void Walk(GameObject x) { all.Add(x); foreach (var k in x.tf.kids) Walk(k.go); }
				Walk(g);
				var scripts = all.SelectMany(x => x.comps.OfType<MonoBehaviour>()).ToArray();
				foreach (var b in scripts) Refresh(b, true);
				foreach (var b in scripts) if (b.awoken) Send(b, "OnDestroy");
				foreach (var x in all) { x.destroyed = true; foreach (var c in x.comps) c.destroyed = true; }
				g.tf.Reparent(null);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) { Refresh(b, true); if (b.awoken) Send(b, "OnDestroy"); }
				c.destroyed = true;
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}

		// ---- coroutines ----
		internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e)
		{
			if (e == null) throw new NullReferenceException("routine is null");
			if (!b.Alive || !b.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = b, e = e };
			cos.Add(c);
			Advance(c);
			return c;
		}
		static void Advance(Coroutine c)
		{
			object y;
			try
			{
				if (!c.e.MoveNext()) { c.done = true; return; }
				y = c.e.Current;
			}
			catch (Exception ex) { c.done = true; Fail(ex); return; }
			c.frame = Time.frameCount + 1; c.at = 0; c.eof = false; c.wait = null;
			if (y is WaitForSeconds w) c.at = Time.time + w.s;
			else if (y is WaitForSecondsRealtime r) c.at = Time.time + r.s;
			else if (y is WaitForEndOfFrame) { c.eof = true; if (inFrame && !pastEof) c.frame--; }
			else if (y is Coroutine sub) c.wait = sub;
			else if (y is IEnumerator ie) c.wait = StartCo(c.owner, ie);
		}
		static void RunCos(bool eof)
		{
			for (int i = 0; i < cos.Count; i++)
			{
				var c = cos[i];
				if (c.done || c.eof != eof || Time.frameCount < c.frame || Time.time < c.at - Eps || (c.wait != null && !c.wait.done)) continue;
				if (!c.owner.Alive || !c.owner.go.activeInHierarchy) c.done = true;
				else Advance(c);
			}
		}
		internal static void StopCos(MonoBehaviour b) { foreach (var c in cos) if (c.owner == (object)b) c.done = true; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Input
	{
		internal static bool down, held, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Only button 0 can read as pressed here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed 1080×1920 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	/// <summary>
	/// Only four key codes exist here; Unity's KeyCode has many more, with these same numbers.
	/// </summary>
	public enum KeyCode { None = 0, Return = 13, Escape = 27, Space = 32 }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		/// <summary>Host control: the builder that lays the scene out (its objects' Awake comes after it returns).</summary>
		public static void Register(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Inside a frame: at its end; otherwise at once.</summary>
		public static void LoadScene(string sceneName)
		{
			// Outside a frame this stub loads at once, before LoadScene returns; Unity's LoadScene
			// always completes the load in a later frame.
			if (Host.inFrame) Host.pendingScene = sceneName;
			else Load(sceneName);
		}

		internal static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out var build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (var g in Host.objects.ToArray()) if (g.tf.p == null && !g.keep) Host.DestroyNow(g);
			Host.Build(build);
		}
	}
}
