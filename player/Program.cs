// The start: stands in for Unity's player. Builds the scene mainScene_zero as Unity would load it,
// runs its frames at 60 a second and reads the commands of a person at the screen from stdin.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
	/// <summary>
	/// The name under which BuildScene is registered and then loaded.
	/// </summary>
	public const string SceneName = "mainScene_zero";
	/// <summary>
	/// Every step the commands take is one sixtieth of a second, and Wait turns seconds into a
	/// count of such frames.
	/// </summary>
	public const float FrameTime = 1f / 60f;

	public static void Main()
	{
		SystemLanguage language;
		// PLAYER_LANGUAGE must hold a SystemLanguage member name such as French; if it is unset or
		// not a member, TryParse fails and the language stays as it was.
		if (Enum.TryParse(Environment.GetEnvironmentVariable("PLAYER_LANGUAGE"), out language))
		{
			Application.systemLanguage = language;
		}
		// The scene is built before the first command, so commands can find its objects.
		Start();
		string line;
		// Reads one command per line until input ends or a script asks to quit; the last line
		// printed tells which of the two stopped it.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Execute(line, Console.Out);
		}
		Console.WriteLine(Host.QuitRequested ? "Quit" : "End of input");
	}

	// registers the scene's builder and loads it, as the player does at launch
	public static void Start()
	{
		// The builder is registered first because loading an unregistered name only logs an error;
		// outside a frame the load runs at once.
		SceneManager.Register(SceneName, BuildScene);
		SceneManager.LoadScene(SceneName);
	}

	// the scene's own objects, their fields set before Awake as the saved scene holds them
	public static void BuildScene()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		CCamera cCamera = camera.AddComponent<CCamera>();
		GameObject sky = new GameObject("Sky");
		sky.AddComponent<MeshRenderer>();
		new GameObject("EventSystem").AddComponent<EventSystem>();

		GameObject main = new GameObject("MainScene");
		CMainScene mainScene = main.AddComponent<CMainScene>();
		// CMainScene's references are filled in before its Awake runs.
		mainScene.mpFirebase_Login = main.AddComponent<CFirebase_Login>();
		mainScene.mpUnityAds = main.AddComponent<CUnityAds>();
		mainScene.mpCooltime = main.AddComponent<CCooltime>();
		mainScene.mpSky = sky;
		mainScene.mpCamera = cCamera;

		GameObject splash = new GameObject("StartScene");
		// The splash gets its own CUnityAds, separate from the one on MainScene.
		splash.AddComponent<CStartScene>().mpUnityAds = splash.AddComponent<CUnityAds>();

		new GameObject("CloudSave").AddComponent<CloudSave>();
		new GameObject("unityIAP").AddComponent<unityIAP>();
		new GameObject("AdBrix").AddComponent<AdBrix>();
	}

	public static void Wait(float seconds)
	{
		// Seconds round to whole frames: 0.5 gives 30, 0.01 gives 1, and 0.008 gives 0, so no
		// frame runs.
		int frames = (int)Math.Round(seconds / FrameTime);
		for (int i = 0; i < frames && !Host.QuitRequested; i++)
		{
			Host.Step(FrameTime);
		}
	}

	public static void Execute(string line, TextWriter output)
	{
		// Extra spaces are harmless and a blank line does nothing; the first word picks the
		// command.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		switch (words[0])
		{
			case "wait":
				// Invariant culture, so "0.5" parses the same whatever the machine's locale.
				Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "swipe":
				Swipe(float.Parse(words[1], CultureInfo.InvariantCulture));
				break;
			case "key":
				// The key counts only for the next frame, so one frame is stepped at once for
				// GetKeyDown to see it; the word must be a KeyCode name such as Escape.
				Host.Key(Enum.Parse<KeyCode>(words[1]));
				Host.Step(FrameTime);
				break;
			case "hit":
				CCircle circle = CurrentCircle();
				// "enable" picks the first enabled piece of the ring the ball has reached, and any
				// other word picks the first disabled one; no frame is stepped.
				CCircle_Piece piece = words[1] == "enable" ? circle.mEnable_Piece[0] : circle.mDisable_Piece[0];
				Host.Collide(Ball().gameObject, piece.gameObject);
				break;
			case "pass":
				GameObject gap = CurrentCircle().mpPoint;
				// The gap's layer is set to 17 before the trigger, so the ball's scripts see that
				// layer on it.
				gap.layer = 17;
				Host.Trigger(Ball().gameObject, gap);
				break;
			case "click":
				// The second word names Type.Method and the rest are its arguments; a target that
				// finds nothing is reported like an unknown command.
				if (!Click(words[1], words.Skip(2).ToArray()))
				{
					output.WriteLine("Unknown command: " + line);
				}
				break;
			case "screen":
				PrintScreen(output);
				break;
			default:
				output.WriteLine("Unknown command: " + line);
				break;
		}
	}

	// press, drag sideways over a few frames, release while still moving
	static void Swipe(float dx)
	{
		// Starts at the screen centre, which is (540, 960) for a 1080×1920 screen.
		Vector2 position = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f);
		Host.Press(position);
		Host.Step(FrameTime);
		// Five drags of a sixth of dx, then the release adds the last sixth: dx 300 moves 50 px a
		// frame and lets go at x 840, seven frames in all.
		for (int i = 0; i < 5; i++)
		{
			position.x += dx / 6f;
			Host.Drag(position);
			Host.Step(FrameTime);
		}
		position.x += dx / 6f;
		Host.Release(position);
		Host.Step(FrameTime);
	}

	static CBall Ball()
	{
		// Uses the first CInGame in creation order; with none, the index throws.
		return Host.FindAll<CInGame>()[0].mpBall;
	}

	// the first ring still standing: the one the ball has reached
	static CCircle CurrentCircle()
	{
		// First throws when no ring in the list is active.
		return Host.FindAll<CInGame>()[0].mpCircleList.First(circle => circle.mIsActive);
	}

	// what a button, toggle or animation event does: the public method on the scene's object
	// (the newest active one where blank prefabs left a spare)
	static bool Click(string target, string[] args)
	{
		// Expects exactly one dot, as in CPopup.Popup_Open; the type is found by full name in the
		// assembly holding CMainScene.
		string[] parts = target.Split('.');
		Type type = typeof(CMainScene).Assembly.GetType(parts[0]);
		MethodInfo method = parts.Length == 2 ? type?.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance) : null;
		if (method == null)
		{
			return false;
		}
		var found = Host.FindAll(type).Cast<Component>().ToList();
		if (found.Count == 0)
		{
			return false;
		}
		// FindAll sorts by creation, so the last active component is the newest; with none active,
		// the first found is used.
		Component component = found.LastOrDefault(c => c.gameObject.activeInHierarchy) ?? found[0];
		ParameterInfo[] parameters = method.GetParameters();
		object[] values = new object[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			// Each word is converted to its parameter's type, so "click CPopup.Popup_Open 3"
			// passes the int 3.
			values[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
		}
		method.Invoke(component, values);
		return true;
	}

	static void PrintScreen(TextWriter output)
	{
		// Lists only active, non-empty Texts, with their line breaks shown as " / ".
		foreach (Text text in Host.FindAll<Text>())
		{
			if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
			{
				output.WriteLine(text.name + ": " + text.text.Replace("\n", " / "));
			}
		}
		string buttons = string.Join(" ", Host.FindAll<Button>().Where(b => b.gameObject.activeInHierarchy).Select(b => b.interactable ? b.name : b.name + "(off)"));
		output.WriteLine("Buttons: " + buttons);
		CPlayerSaveData save = CPlayerDataMgr.GetInst().mPlayerSaveData;
		CInGame inGame = Host.FindAll<CInGame>()[0];
		// Round values come from the first CInGame and saved ones from the player data; the
		// tower's local Y angle is shown to the whole degree.
		output.WriteLine("Score " + inGame.mScore + " | Best " + save.mBestScore + " | Stage " + save.mCurrentStage + (inGame.mIsBonusStage ? " (bonus)" : "") + " | Gold " + save.mGold + " | Gems " + save.mGem + " | Shields " + save.mItemData.mShield + " | Tower " + inGame.mpCircleListObj.transform.localEulerAngles.y.ToString("0") + "°");
		output.WriteLine("Splash " + (Host.FindAll<CStartScene>().Any(s => s.gameObject.activeInHierarchy) ? "shown" : "gone"));
	}
}
