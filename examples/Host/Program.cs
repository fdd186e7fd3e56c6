// The host example: does what Unity does for the game. It starts the server stand-ins, points the client at
// them, builds the start scene's root objects (main camera, LegendRoot), runs frames and takes commands on stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		// The run folder (the game's data and saved files): the one given, to keep them across runs, or a new one.
		string runDir = args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "legend-host-" + Environment.ProcessId);
		using (Servers.StandInServers servers = Boot(runDir))
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (!Command(line.Trim()))
				{
					break;
				}
			}
		}
		// The game's socket threads are foreground threads: the host ends the process, as closing the app does.
		Environment.Exit(0);
		return 0;
	}

	/// <summary>
	/// Starts the stand-ins, points the client at them, imports the Resources folder and builds the start scene:
	/// the main camera and the LegendRoot object. The tests boot the same way.
	/// </summary>
	public static Servers.StandInServers Boot(string runDir)
	{
		string dataDir = Path.Combine(AppContext.BaseDirectory, "Data");
		Servers.StandInServers servers = Servers.StandInServers.Start(dataDir);
		s_Servers = servers;
		var proxy = new System.Net.WebProxy(servers.ProxyAddress);
		System.Net.Http.HttpClient.DefaultProxy = proxy;
		System.Net.WebRequest.DefaultWebProxy = proxy;
		Engine.ResourcesPath = ImportResources(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(runDir, "Resources"));
		Engine.Init(Path.Combine(runDir, "data"), Path.Combine(runDir, "persistent"));
		servers.InstallScripts(Path.Combine(Application.persistentDataPath, "uLua", "lua"), dataDir);
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		BuildUIRoot();
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += BuildCityScene;
		new GameObject("LegendRoot").AddComponent<LegendRoot>();
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => BuildScene(scene.name);
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) => BuildTestScene(scene.name);
		Engine.Frame();
		return servers;
	}

	/// <summary>
	/// A loaded scene's own root objects: a battle level (ConstantData.levelName) holds the SceneManager3D object and
	/// its main camera with the shake script; everything else there is found by lookup.
	/// </summary>
	public static void BuildScene(string name)
	{
		if (Array.IndexOf(ConstantData.levelName, name) < 0)
		{
			return;
		}
		var camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShakeScript>();
		new GameObject("SceneManager3D").AddComponent<SceneManager3D>();
		// The battle HUD prefab's own script (its parts are found by the placeholder's lookups).
		((GameObject)Resources.Load("UI/HUD")).GetComponent<HUDScript>();
	}

	/// <summary>The test scenes the host has loaded by name, with the game scripts their root object holds.</summary>
	static readonly Dictionary<string, string[]> s_TestScenes = new Dictionary<string, string[]>();

	/// <summary>
	/// A developer test scene's root object, named after its first script and holding the scene's game scripts: those
	/// the `scene` command named for it, or (a scene the game's own code loads, as the IAP demo's do) the script
	/// named as the scene.
	/// </summary>
	static void BuildTestScene(string name)
	{
		string[] scripts;
		if (!s_TestScenes.TryGetValue(name, out scripts))
		{
			Type type = typeof(LegendRoot).Assembly.GetType(name);
			if (type == null || !type.IsSubclassOf(typeof(MonoBehaviour)))
			{
				return;
			}
			scripts = new[] { name };
		}
		Add(scripts[0].Substring(scripts[0].LastIndexOf('.') + 1), scripts);
	}

	static Type[] Scripts(IEnumerable<string> names)
	{
		return names.Select(s => typeof(LegendRoot).Assembly.GetType(s)).ToArray();
	}

	/// <summary>
	/// Developer scripts a scene holds, each field=value after them an inspector value (a button field=a method its click
	/// calls): on the root object of that name (the start scene's LegendRoot, kept across scene loads), or on a root
	/// object of that name built in the scene now loaded.
	/// </summary>
	static void Add(string name, string[] scripts)
	{
		Type[] types = Scripts(scripts.Where(s => !s.Contains('=')));
		GameObject root = Engine.Roots().FirstOrDefault(g => g.name == name) ?? Engine.SceneRoot(name);
		foreach (Type type in types)
		{
			Engine.AddSceneScript(root, type);
		}
		foreach (string[] value in scripts.Where(s => s.Contains('=')).Select(s => s.Split('=')))
		{
			Component script = root.GetComponents<Component>().Last(c => c.GetType().GetField(value[0]) != null);
			System.Reflection.FieldInfo field = script.GetType().GetField(value[0]);
			System.Reflection.MethodInfo method = script.GetType().GetMethod(value[1]);
			if (method == null)
			{
				field.SetValue(script, Convert.ChangeType(value[1], field.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				continue;
			}
			// A button field's click calls a public method of the script (the scene's persistent listener).
			object part = field.GetValue(script);
			Button button = (part as GameObject ?? ((Component)part).gameObject).GetComponent<Button>();
			button.onClick.AddListener(() => method.Invoke(script, null));
		}
	}

	/// <summary>The start scene's UI root, with the children UIRootScript looks up.</summary>
	static void BuildUIRoot()
	{
		var root = new GameObject(ConstantData.TAG_UI_ROOT);
		root.tag = ConstantData.TAG_UI_ROOT;
		root.AddComponent<Canvas>();
		root.AddComponent<CanvasScaler>();
		foreach (string child in new[] { "UIs", "Fade", "LoadingTips", "MouseEffect", "UICamera" })
		{
			new GameObject(child).transform.SetParent(root.transform);
		}
		root.transform.Find("MouseEffect").gameObject.AddComponent<Drarador.Unity.UI.MouseEffectPanel>();
		root.transform.Find("UICamera").gameObject.AddComponent<Camera>();
		root.AddComponent<Libra.Unity.UI.UIRootPlayerScript>();
	}

	/// <summary>The city scene's buildings: one tappable object per building the city's HUD asks for by tag, named as
	/// the tutorials name them.</summary>
	static void BuildCityScene(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
	{
		if (scene.name == "Level_map")
		{
			BuildMapScene();
		}
		if (scene.name != "main_1_xiaoguai")
		{
			return;
		}
		foreach (string building in new[] { "MainTask", "Arena", "ChallengeArena", "DrawCard", "Dungeon", "Unlimit", "Formation", "Smithy", "Daily", "MailBox", "Shop" })
		{
			var go = new GameObject(building);
			go.tag = "Building_" + building;
			go.AddComponent<Libra.Unity.TapObjectScript>();
		}
	}

	/// <summary>The map scene's fifteen region colliders, in region order (the map takes a tapped region's index from its
	/// sibling index); the first is the tutorial's "Teach".</summary>
	static void BuildMapScene()
	{
		var regions = new GameObject("Regions");
		for (int i = 0; i < 15; i++)
		{
			var go = new GameObject(i == 0 ? "Teach" : "Region" + i);
			go.transform.SetParent(regions.transform);
			go.AddComponent<Libra.Unity.TapObjectScript>();
		}
	}

	/// <summary>Unity's asset import: config tables under Resources/Config become packed .bytes assets.</summary>
	static string ImportResources(string from, string to)
	{
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string relative = Path.GetRelativePath(from, file);
			string target = Path.Combine(to, relative);
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			if (relative.StartsWith("Config"))
			{
				File.WriteAllBytes(Path.ChangeExtension(target, ".bytes"), Servers.PatchPacker.Xtxt(File.ReadAllBytes(file)));
			}
			else
			{
				File.Copy(file, target, true);
			}
		}
		return to;
	}

	static Servers.StandInServers s_Servers;

	public static bool Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
		{
			return true;
		}
		try
		{
			switch (words[0])
			{
			case "quit":
				return false;
			case "frames":
				Frames(int.Parse(words[1]));
				break;
			case "seconds":
				Frames((int)Math.Ceiling(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) / Engine.StepSeconds));
				break;
			case "screen":
				Console.Write(Screen());
				break;
			case "click":
			case "toggle":
				Click(Find(Rest(words, 1)));
				break;
			case "tap":
				Tap(Find(Rest(words, 1)));
				break;
			case "press":
				// A long press: the touch held for a second before it lifts (an icon's details).
				Tap(Find(Rest(words, 1)), (int)Math.Ceiling(1f / Engine.StepSeconds));
				break;
			case "drag":
				{
					string[] ends = Rest(words, 1).Split(new[] { " -> " }, StringSplitOptions.None);
					Drag(Find(ends[0]), Find(ends[1]));
				}
				break;
			case "type":
				Type(Find(words[1]), words.Length > 2 ? words[2] : string.Empty);
				break;
			case "select":
				{
					// A dropdown's option by index, or a slider moved to a value.
					GameObject target = Find(words[1]);
					if (Get<Slider>(target) != null)
					{
						Get<Slider>(target).value = float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture);
					}
					else
					{
						Get<Dropdown>(target).value = int.Parse(words[2]);
					}
				}
				break;
			case "scene":
				// A developer test scene: loaded as the game loads a scene, its root object built with the named scripts.
				s_TestScenes[words[1]] = Rest(words, 2).Split(' ');
				UnityEngine.SceneManagement.SceneManager.LoadScene(words[1]);
				Frames(1);
				break;
			case "add":
				Add(words[1], words[2].Split(' '));
				Frames(1);
				break;
			case "gui":
				// A click on the OnGUI button of that label (\n for a line break in it).
				GUI.Clicked = Rest(words, 1).Replace("\\n", "\n");
				Frames(1);
				break;
			case "file":
				// A file the game wrote under its persistent data path (a name pattern as the folder's listing takes).
				foreach (string file in Directory.GetFiles(Path.Combine(Application.persistentDataPath, Path.GetDirectoryName(words[1])), Path.GetFileName(words[1])))
				{
					Console.WriteLine(File.ReadAllText(file));
				}
				break;
			case "push":
				// A push the game server stand-in sends on its own (a friend's answer, a rolling message: push 2 TEXT).
				s_Servers.GameServer.ServerPush(short.Parse(words[1]), words.Length > 2 ? words[2] : string.Empty);
				break;
			case "drop":
				// The connection lost: the game server stand-in closes the player's connection.
				s_Servers.GameServer.DropConnections();
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine("command failed: " + e.Message);
		}
		return true;
	}

	/// <summary>Runs frames, giving the network a few real milliseconds each, as a device's frame time would; the
	/// stand-ins' work for the game's thread runs before each.</summary>
	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Action work;
			while (s_Servers.GameThreadWork.TryDequeue(out work))
			{
				work();
			}
			Engine.Frame();
			System.Threading.Thread.Sleep(5);
		}
	}

	static string Rest(string[] words, int from)
	{
		return string.Join(" ", words.Skip(from));
	}

	/// <summary>The active UI: each object with a Text, Button, Toggle, InputField or Dropdown, by path.</summary>
	public static string Screen()
	{
		var sb = new StringBuilder();
		foreach (var root in Engine.Roots())
		{
			Print(root.transform, root.name, sb);
		}
		foreach (string drawn in GUI.Drawn)
		{
			sb.Append(drawn).Append('\n');
		}
		return sb.ToString();
	}

	static void Print(Transform t, string path, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		var parts = new List<string>();
		if (Get<Button>(t.gameObject) != null) parts.Add("[button]");
		else if (Get<Toggle>(t.gameObject) == null && Get<IPointerClickHandler>(t.gameObject) != null) parts.Add("[tap]");
		else if (Get<Libra.Unity.TapObjectScript>(t.gameObject) != null) parts.Add("[tap]");
		var toggle = Get<Toggle>(t.gameObject);
		if (toggle != null) parts.Add(toggle.isOn ? "[x]" : "[ ]");
		var input = Get<InputField>(t.gameObject);
		if (input != null) parts.Add("input \"" + input.text + "\"");
		var dropdown = Get<Dropdown>(t.gameObject);
		if (dropdown != null) parts.Add("select " + dropdown.value);
		var text = Get<Text>(t.gameObject);
		if (text != null && !string.IsNullOrEmpty(text.text) && input == null) parts.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
		if (parts.Count > 0)
		{
			sb.Append(path).Append(' ').Append(string.Join(" ", parts)).Append('\n');
		}
		for (int i = 0; i < t.childCount; i++)
		{
			var child = t.GetChild(i);
			Print(child, path + "/" + child.name, sb);
		}
	}

	/// <summary>A component the object has (GetComponent would add one to a placeholder object).</summary>
	static T Get<T>(GameObject go) where T : class
	{
		return go.GetComponents<Component>().OfType<T>().FirstOrDefault();
	}

	/// <summary>An active object by its path (or the end of it), or a button by its visible text; PATH#N is the Nth
	/// (from 0) of the objects at one path.</summary>
	public static GameObject Find(string pathOrText)
	{
		var all = new List<KeyValuePair<string, GameObject>>();
		foreach (var root in Engine.Roots())
		{
			Collect(root.transform, root.name, all);
		}
		int hash = pathOrText.LastIndexOf('#'), nth;
		if (hash > 0 && int.TryParse(pathOrText.Substring(hash + 1), out nth))
		{
			string path = pathOrText.Substring(0, hash);
			var same = all.Where(p => p.Key == path || p.Key.EndsWith("/" + path)).ToList();
			if (nth < same.Count) return same[nth].Value;
		}
		foreach (var p in all)
		{
			if (p.Key == pathOrText) return p.Value;
		}
		foreach (var p in all)
		{
			if (p.Key.EndsWith("/" + pathOrText)) return p.Value;
		}
		foreach (var p in all)
		{
			if (Get<IPointerClickHandler>(p.Value) == null) continue;
			foreach (var q in all)
			{
				var text = Get<Text>(q.Value);
				if (text != null && text.text == pathOrText && (q.Value == p.Value || q.Key.StartsWith(p.Key + "/"))) return p.Value;
			}
		}
		throw new ArgumentException("no active object " + pathOrText);
	}

	static void Collect(Transform t, string path, List<KeyValuePair<string, GameObject>> all)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		all.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
		for (int i = 0; i < t.childCount; i++)
		{
			Collect(t.GetChild(i), path + "/" + t.GetChild(i).name, all);
		}
	}

	public static void Click(GameObject target)
	{
		ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
		Frames(1);
	}

	/// <summary>A touch on the object as Input reports it: the pointer over it, the button down one frame and up the
	/// next. A UI object is what the event system's raycast hits (the tutorial's tap overlay reads that); a scene
	/// object gets OnMouseDown/OnMouseUp as a collider under the touch does. A long press holds it held frames.</summary>
	public static void Tap(GameObject target, int held = 0)
	{
		bool ui = false;
		for (var t = target.transform; t != null; t = t.parent)
		{
			ui |= Get<Canvas>(t.gameObject) != null;
		}
		EventSystem.current.pointerTarget = ui ? target : null;
		Input.mousePosition = Vector3.zero;
		Input.MouseDown[0] = Input.MouseHeld[0] = true;
		Input.TouchList.Add(new Touch { fingerId = 0, phase = TouchPhase.Began, tapCount = 1 });
		if (!ui)
		{
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		}
		Frames(1);
		Input.MouseDown[0] = false;
		Input.TouchList[0] = new Touch { fingerId = 0, phase = TouchPhase.Stationary, tapCount = 1 };
		Frames(held);
		Input.MouseHeld[0] = false;
		Input.MouseUp[0] = true;
		Input.TouchList[0] = new Touch { fingerId = 0, phase = TouchPhase.Ended, tapCount = 1 };
		if (!ui)
		{
			target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		}
		Frames(1);
		Input.MouseUp[0] = false;
		Input.TouchList.Clear();
		EventSystem.current.pointerTarget = null;
	}

	/// <summary>A drag of one UI object onto another as the event system reports it: begin at the first object's
	/// screen point, move and end at the second's (its place on the screen: the canvas centre plus its position
	/// scaled as the root canvas scales to the screen).</summary>
	public static void Drag(GameObject from, GameObject to)
	{
		var start = ScreenPoint(from);
		var end = ScreenPoint(to);
		var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start, pointerDrag = from };
		ExecuteEvents.Execute(from, data, ExecuteEvents.beginDragHandler);
		Frames(1);
		data.position = end;
		ExecuteEvents.Execute(from, data, ExecuteEvents.dragHandler);
		Frames(1);
		ExecuteEvents.Execute(from, data, ExecuteEvents.endDragHandler);
		Frames(1);
	}

	static Vector2 ScreenPoint(GameObject go)
	{
		var scaler = Get<CanvasScaler>(go.transform.root.gameObject);
		float scale = scaler == null ? 1f : Math.Min(UnityEngine.Screen.width / scaler.referenceResolution.x, UnityEngine.Screen.height / scaler.referenceResolution.y);
		var p = go.transform.position - go.transform.root.position;
		return new Vector2(UnityEngine.Screen.width / 2f + p.x * scale, UnityEngine.Screen.height / 2f + p.y * scale);
	}

	/// <summary>Types character by character, through the field's input check, then ends the edit.</summary>
	public static void Type(GameObject target, string text)
	{
		var input = Get<InputField>(target);
		string value = string.Empty;
		foreach (char c in text)
		{
			char added = input.onValidateInput != null ? input.onValidateInput(value, value.Length, c) : c;
			if (added != 0)
			{
				value += added;
			}
		}
		input.text = value;
		input.onEndEdit.Invoke(value);
		Frames(1);
	}
}
