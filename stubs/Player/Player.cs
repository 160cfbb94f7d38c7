// Stand-in for Unity's player, not Unity's code: registers the scene names, composes each scene's
// objects in code (the scenes, prefabs and art are not shipped: art is blank placeholders named
// after their inspector field), runs frames of 1/60 s and feeds typed commands, one a line:
//   wait SECONDS | click NAME | click X Y | key escape | show | prefs
// Options: --handheld, --prueba, --screenshots SECONDS, --video FPS. The free edition (premium 0).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	static readonly string[] Screens = { "MenuPrincipal", "LevelSelect", "Opciones", "About", "Juego", "Survival", "Congratulations" };
	static bool prueba;
	static float screenshots, video;
	static TextWriter output;

	public static int Main(string[] args) { return Run(args, Console.In, Console.Out); }

	public static int Run(string[] args, TextReader input, TextWriter output)
	{
		Player.output = output;
		Engine.Reset();
		Engine.Out = output;
		Engine.Device = args.Contains("--handheld") ? DeviceType.Handheld : DeviceType.Desktop;
		prueba = args.Contains("--prueba");
		screenshots = Option(args, "--screenshots");
		video = Option(args, "--video");
		Engine.Scenes.Add("Splash");
		foreach (string s in Screens) { Engine.Scenes.Add(s + "_EN"); Engine.Scenes.Add(s + "_ES"); }
		Engine.BuildScene = Build;
		Engine.Load("Splash");
		// Frames run only inside a wait, click or key command, so nothing moves between commands,
		// unlike Unity's player, whose frames keep running on their own.
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null) Command(line.Trim());
		PlayerPrefs.Save();
		return 0;
	}

	static float Option(string[] args, string name)
	{
		int i = Array.IndexOf(args, name);
		return i >= 0 && i + 1 < args.Length ? float.Parse(args[i + 1], CultureInfo.InvariantCulture) : 0;
	}

	static void Command(string line)
	{
		string[] words = line.Split(new[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "": break;
			case "wait":
				float seconds = float.Parse(arg, CultureInfo.InvariantCulture);
				for (float t = 0; t < seconds - 1e-4f && !Engine.QuitRequested; t += Engine.FrameTime) Engine.Frame();
				break;
			case "click":
				Vector3? point = Point(arg);
				if (point == null) { output.WriteLine("error nothing named " + arg); break; }
				Engine.Press(point.Value);
				Engine.Frame();
				break;
			case "key":
				Engine.Key(arg);
				Engine.Frame();
				break;
			case "show": Show(); break;
			case "prefs":
				foreach (var p in PlayerPrefs.All) output.WriteLine("pref " + p.Key + " = " + p.Value);
				break;
			default: output.WriteLine("error unknown command " + line); break;
		}
	}

	/// <summary>A screen point from the bottom-left: "X Y", or the centre of what is named.</summary>
	static Vector3? Point(string arg)
	{
		string[] xy = arg.Split(' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector3(x, y, 0);
		GameObject[] live = Engine.SceneObjects.Where(g => g.activeInHierarchy && g.name == arg).ToArray();
		foreach (GameObject go in live)
		{
			GUIElement e = (GUIElement)go.GetComponent<GUITexture>() ?? go.GetComponent<GUIText>();
			if (e != null) return e.screenRect.center;
		}
		GuiItem item = Engine.LastGui.LastOrDefault(i => (i.kind == "button" || i.kind == "box") && i.text == arg);
		if (item != null) return new Vector3(item.rect.center.x, Screen.height - item.rect.center.y, 0);
		if (live.Length > 0 && Camera.main != null) return Camera.main.WorldToScreenPoint(live[0].transform.position);
		return null;
	}

	static void Show()
	{
		output.WriteLine(string.Format(CultureInfo.InvariantCulture, "show {0} at {1:F2} s", Engine.LoadedScene, Time.time));
		foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy))
		{
			GUITexture tex = go.GetComponent<GUITexture>();
			GUIText text = go.GetComponent<GUIText>();
			if (tex != null || text != null)
				output.WriteLine("gui " + go.name
					+ (tex != null ? string.Format(CultureInfo.InvariantCulture, " texture={0} alpha={1:F2}", tex.texture == null ? "none" : tex.texture.name, tex.color.a) : "")
					+ (text != null ? " text=\"" + text.text + "\"" : ""));
		}
		foreach (GuiItem item in Engine.LastGui)
			output.WriteLine("drawn " + item.kind + " \"" + item.text + "\" " + item.color);
		foreach (GameObject go in Engine.SceneObjects.Where(g => g.activeInHierarchy && (g.GetComponent<Renderer>() != null || g.GetComponent<Collider>() != null)))
		{
			Renderer look = go.GetComponent<Renderer>();
			output.WriteLine("object " + go.name + " " + go.transform.position + (look != null && look.material != null ? " material=" + look.material.name : ""));
		}
	}

	// The scenes, composed as their scripts expect them.

	static void Build(string scene)
	{
		string screen = scene.Split('_')[0];
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		Audio(camera);
		switch (screen)
		{
			case "Splash":
				AppStartScript start = Fill(camera.AddComponent<AppStartScript>());
				start.version = "1.0";
				start.build = 20;
				start.idioma = "";
				start.premium = 0;
				start.prueba = prueba ? 1 : 0;
				Gui(new GameObject("ElBotxoSplash"), 0.5f, 0.5f, new Rect(-256, -128, 512, 256), 0);
				GameObject musica = new GameObject("Musica");
				musica.AddComponent<AudioSource>();
				MusicaScript tracks = Fill(musica.AddComponent<MusicaScript>(), 3);
				tracks.next = -1;
				foreach (AudioClip clip in tracks.musica) clip.length = 20;
				ScreenShotScript shots = musica.AddComponent<ScreenShotScript>();
				shots.capturarVideo = video > 0;
				shots.rate = video > 0 ? video : screenshots;
				break;
			case "MenuPrincipal":
				camera.AddComponent<MenuPrincipalScript>();
				camera.transform.position = new Vector3(0, 0, -10);
				GameObject model = new GameObject("Lata");
				model.transform.position = new Vector3(4, 2, 0);
				model.transform.localScale = new Vector3(2, 2, 2);
				model.AddComponent<Collider>();
				model.AddComponent<Renderer>();
				Fill(model.AddComponent<CambioMaterialScript>(), 3);
				break;
			case "LevelSelect": Fill(camera.AddComponent<LevelSelectScript>()); break;
			case "Opciones":
				Fill(camera.AddComponent<OptionsScript>());
				// The test build's options sit in BetaTesting, which an ordinary build hides.
				Transform beta = GameObject.Find("BetaTesting").transform;
				foreach (string option in new[] { "FPS0", "FPS0Desc", "SEND0", "SEND0Desc" })
					GameObject.Find(option).transform.parent = beta;
				break;
			case "Congratulations": camera.AddComponent<CongratulationsScript>(); break;
			case "About":
				camera.AddComponent<AboutScript>();
				// The links, one a line, so that no link's text covers another's.
				string[] links = { "Play", "Plus", "Twitter", "Facebook", "Web", "AdMobPluginLicense", "LGPL3" };
				for (int i = 0; i < links.Length; i++)
				{
					GameObject link = new GameObject(links[i]);
					link.transform.position = new Vector3(0.45f, 0.88f - i * 0.11f, 0);
					link.AddComponent<GUIText>().text = links[i];
				}
				Gui(new GameObject("EasterEgg"), 0.08f, 0.92f, new Rect(-32, -32, 64, 64), 0);
				break;
			case "Juego":
			case "Survival":
				Game(camera, screen == "Survival");
				break;
		}
	}

	static void Game(GameObject camera, bool survival)
	{
		camera.transform.position = new Vector3(0, 1, 1);
		camera.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
		Box("Suelo", new Vector3(0, -3, -6), new Vector3(20, 1, 10));
		// Walls high enough that no can leaves over them.
		Box("ParedI", new Vector3(6, 1, -6), new Vector3(1, 200, 10));
		Box("ParedD", new Vector3(-6, 1, -6), new Vector3(1, 200, 10));
		GameObject lata = GameObject.Prefab("Lata");
		lata.layer = 8;
		lata.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		lata.AddComponent<Rigidbody>();
		lata.AddComponent<Collider>();
		lata.AddComponent<Renderer>();
		Audio(lata);
		GameObject sombra = GameObject.Prefab("Sombra");
		sombra.AddComponent<Renderer>();
		GameObject chispas = GameObject.Prefab("Chispas");
		chispas.AddComponent<Renderer>();
		GameObject puntos = Gui(GameObject.Prefab("Puntos"), 0, 0, new Rect(), 1);
		puntos.AddComponent<PuntosScript>();
		GameObject cuenta = Gui(GameObject.Prefab("Cuenta"), 0.5f, 0.5f, new Rect(), 1);
		Audio(cuenta);
		Fill(cuenta.AddComponent<CuentaScript>());
		GameObject digito = Gui(GameObject.Prefab("GUITex"), 0, 0, new Rect(), 1);
		GameObject timeUp = Gui(GameObject.Prefab(survival ? "GameOver" : "TimeUp"), 0.5f, 0.5f, new Rect(), 1);
		timeUp.AddComponent<TimeUpScript>();
		camera.AddComponent<FPSScript>();
		if (survival)
		{
			Fill(lata.AddComponent<LataSurvivalScript>(), 4);
			SurvivalScript game = Fill(camera.AddComponent<SurvivalScript>(), 6);
			Fill(camera.AddComponent<PauseMenuSurvival>());
			game.prefabLata = lata; game.prefabSombra = sombra; game.prefabChispas = chispas; game.prefabPuntos = puntos;
			game.prefabCuenta = cuenta; game.prefabGUITex = digito; game.prefabGameOver = timeUp;
			game.prefabResults = Gui(GameObject.Prefab("Results"), 0.5f, 0.5f, new Rect(-640, -360, 1280, 720), 0);
			Audio(game.prefabResults);
			Fill(game.prefabResults.AddComponent<SurvivalResultScript>(), 2);
		}
		else
		{
			Fill(lata.AddComponent<LataScript>(), 4);
			JuegoScript game = Fill(camera.AddComponent<JuegoScript>(), 6);
			Fill(camera.AddComponent<PauseMenu>());
			game.prefabLata = lata; game.prefabSombra = sombra; game.prefabChispas = chispas; game.prefabPuntos = puntos;
			game.prefabCuenta = cuenta; game.prefabGUITex = digito; game.prefabTimeUp = timeUp;
			game.prefabLevelCompleted = Result("LevelCompleted");
			game.prefabLevelFailed = Result("LevelFailed");
		}
	}

	static GameObject Result(string name)
	{
		GameObject result = Gui(GameObject.Prefab(name), 0.5f, 0.5f, new Rect(-640, -360, 1280, 720), 0);
		Audio(result);
		Fill(result.AddComponent<LevelResultScript>(), 2);
		for (int i = 1; i <= 3; i++)
			Gui(GameObject.Prefab("Hat" + i), 0.25f * i, 0.6f, new Rect(), 0).transform.parent = result.transform;
		return result;
	}

	static void Box(string name, Vector3 position, Vector3 size)
	{
		GameObject box = new GameObject(name);
		box.transform.position = position;
		box.transform.localScale = size;
		box.AddComponent<Collider>();
	}

	static GameObject Gui(GameObject go, float x, float y, Rect inset, float alpha)
	{
		go.transform.position = new Vector3(x, y, 0);
		GUITexture tex = go.AddComponent<GUITexture>();
		tex.texture = new Texture2D { name = go.name };
		tex.pixelInset = inset;
		tex.color = new Color(0.5f, 0.5f, 0.5f, alpha);
		return go;
	}

	static void Audio(GameObject go)
	{
		go.AddComponent<AudioSource>().clip = new AudioClip { name = go.name + ".clip" };
	}

	/// <summary>Blank art for every texture, clip, material and font field; arrays get count items.</summary>
	static T Fill<T>(T script, int count = 0)
	{
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (type != typeof(Texture2D) && type != typeof(AudioClip) && type != typeof(Material) && type != typeof(Font)) continue;
			// A clip is named with its script too, as several scripts name their clips alike.
			string name = type == typeof(AudioClip) ? script.GetType().Name + "." + f.Name : f.Name;
			if (!f.FieldType.IsArray) { f.SetValue(script, Art(type, name)); continue; }
			Array items = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++) items.SetValue(Art(type, name + "[" + i + "]"), i);
			f.SetValue(script, items);
		}
		return script;
	}

	static UnityEngine.Object Art(Type type, string name)
	{
		UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type);
		art.name = name;
		return art;
	}
}
