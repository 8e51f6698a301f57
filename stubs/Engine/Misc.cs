// Stand-in for Unity's Application, Debug, PlayerPrefs, SystemInfo, WWW, ScreenCapture, Social, physics, audio, Animator, renderers and cameras.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public enum SystemLanguage { Chinese = 6, English = 10, Japanese = 22, Korean = 23, Unknown = 42 }

	public static class Application
	{
		/// <summary>A setting (default English).</summary>
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>The data folder: $PLAYER_DATA_DIR, else LocalApplicationData/HelixTower.</summary>
		public static string persistentDataPath => Host.DataDir;
		public static void Quit()
		{
			// The process keeps running here: Quit only sets Host.QuitRequested and at once sends
			// OnApplicationQuit to each live, awoken behaviour.
			Host.QuitRequested = true;
			foreach (var b in Host.mbs.ToArray()) if (b.awoken && b.Alive) Host.Send(b, "OnApplicationQuit");
		}
		/// <summary>
		/// Unlike Unity, which opens the address in a browser, this only writes the URL to the
		/// console.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		/// <summary>
		/// Warnings and errors go to the console exactly like Log, with no level or stack trace,
		/// unlike Unity.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	/// <summary>Kept in prefs.json in the data folder, written on every change.</summary>
	public static class PlayerPrefs
	{
		static string FilePath => Path.Combine(Host.DataDir, "prefs.json");
		static Dictionary<string, string> Read()
		{
			var f = FilePath;
			return File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
		}
		static void Write(Dictionary<string, string> d) { File.WriteAllText(FilePath, JsonSerializer.Serialize(d)); }

		public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) { var d = Read(); d[key] = value; Write(d); }
		public static bool HasKey(string key) => Read().ContainsKey(key);
		public static void DeleteKey(string key) { var d = Read(); if (d.Remove(key)) Write(d); }
		public static void DeleteAll() { Write(new Dictionary<string, string>()); }
		public static void Save() { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Always "PC", whatever the machine, unlike Unity, which reports the device model.
		/// </summary>
		public static string deviceModel => "PC";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public class WWW
	{
		/// <summary>Form URL-encoding (spaces to '+').</summary>
		public static string EscapeURL(string s) => System.Net.WebUtility.UrlEncode(s);
	}

	public static class ScreenCapture
	{
		/// <summary>
		/// Gives a blank texture of screen size holding no pixels, unlike Unity, which captures the
		/// rendered frame.
		/// </summary>
		public static Texture2D CaptureScreenshotAsTexture() => new Texture2D(Screen.width, Screen.height);
	}

	public static class Social
	{
		static ISocialPlatform active;
		/// <summary>Default: a local platform whose user is not signed in and cannot sign in.</summary>
		public static ISocialPlatform Active { get => active ??= new Local(); set => active = value; }
		public static ILocalUser localUser => Active.localUser;
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		class Local : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;
			public void ShowLeaderboardUI() { }
			public bool authenticated => false;
			public string id => "";
			public string userName => "";
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
		}
	}

	// ---- physics: no simulation; the host delivers contacts (Host.Collide / Host.Trigger) ----
	public static class Physics
	{
		/// <summary>
		/// Always empty, whatever colliders lie on the ray, unlike Unity, which casts it.
		/// </summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) => new RaycastHit[0];
	}
	/// <summary>
	/// Always null here.
	/// </summary>
	public struct RaycastHit { public Transform transform => null; }
	public class Rigidbody : Component { public Vector3 velocity; }
	public class Collider : Component { }
	public class CapsuleCollider : Collider { }
	public class Collision
	{
		internal Collision(GameObject other) { gameObject = other; collider = ColliderOf(other); }
		/// <summary>
		/// A bare Collider is added to the other object when it has none, unlike Unity, which never
		/// adds components for a contact.
		/// </summary>
		internal static Collider ColliderOf(GameObject g) => g.GetComponent<Collider>() ?? g.AddComponent<Collider>();
		public GameObject gameObject { get; }
		public Transform transform => gameObject.transform;
		public Collider collider { get; }
	}

	// ---- audio, animation, rendering: plain holders ----
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Plays no sound, and isPlaying stays true until Stop or Pause, unlike Unity, which clears
		/// it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}
	/// <summary>Plays nothing; remembers the last trigger.</summary>
	public class Animator : Behaviour
	{
		public string lastTrigger { get; private set; }
		public void SetTrigger(string name) { lastTrigger = name; }
	}
	public abstract class Renderer : Component
	{
		public Material material;
		/// <summary>
		/// Both names share one field, unlike Unity, where reading material gives the renderer its
		/// own copy.
		/// </summary>
		public Material sharedMaterial { get => material; set => material = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Camera : Behaviour { }
	public class Canvas : Behaviour { public Camera worldCamera; }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowLeaderboardUI();
	}
}
