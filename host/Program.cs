// The start: plays the Unity player's part (scene table, stdin commands) on the engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace Host
{
	// One run of the game. Tests drive it in-process: new Game(out, err).Start(scene, prefs, android), then Run(command).
	public class Game
	{
		// the root component of each scene, on its "Main Camera" (Unity kept this in the scene files)
		public static readonly Dictionary<string, string> Scenes = new Dictionary<string, string>
		{
			{ "GameTitle", "GameTitleMain" },
			{ "Prologue", "PrologueMain" },
			{ "WorldMap", "WorldMapMain" },
			{ "Inventory", "InventoryMain" },
			{ "Almanac", "AlmanacMain" },
			{ "Shop", "ShopMain" },
			{ "PlayGame", "LoadingMain" },
			{ "Epilogue", "EpilogueUI" },
			{ "StartGame", "StartGameMain" },
			{ "UpgradeWeapon", "UpgradeWeaponUI" },
		};

		/// <summary>
		/// Interpolated steps of a drag; with the press frame and the release frame a drag takes 12
		/// frames.
		/// </summary>
		const int DragFrames = 10;

		TextWriter m_pOut;
		/// <summary>
		/// Makes "quit" print only once, however many frames run after the quit.
		/// </summary>
		bool m_flagQuitShown;

		public Game() : this(Console.Out, Console.Error) { }

		public Game(TextWriter pOut, TextWriter pErr)
		{
			m_pOut = pOut;
			// Engine holds static state, so each new Game resets it and takes over its writers.
			Engine.Reset();
			Engine.Out = pOut;
			Engine.Err = pErr;
		}

		public bool Quit { get { return Engine.QuitRequested; } }

		public void Start(string szScene, string szPrefsFile, bool flagAndroid)
		{
			Engine.Setup(szPrefsFile, flagAndroid ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer);
			Engine.SceneNames = Scenes.Keys;
			// The builder is set before the first load, so that load can build its scene through
			// BuildScene.
			Engine.SceneBuilder = BuildScene;
			Engine.LoadLevelNow(szScene);
		}

		void BuildScene(string szScene)
		{
			m_pOut.WriteLine("scene " + szScene);
			GameObject pCamera = new GameObject("Main Camera");
			pCamera.tag = "MainCamera";
			pCamera.transform.position = new Vector3(0f, 0f, -10f);
			pCamera.AddComponent<Camera>();
			// Looks the class up in the assembly named Game; if it is not there, the camera stays
			// without a root component.
			Type type = Type.GetType(Scenes[szScene] + ", Game");
			if (type == null)
			{
				Engine.Err.WriteLine("scene " + szScene + ": class " + Scenes[szScene] + " is not in the build");
				return;
			}
			pCamera.AddComponent(type);
		}

		// one frame; "quit" is printed once the game has quit
		public void Frame()
		{
			Engine.Frame();
			if (Engine.QuitRequested && !m_flagQuitShown)
			{
				m_flagQuitShown = true;
				m_pOut.WriteLine("quit");
			}
		}

		public void Frames(int n)
		{
			// Stops early once the game quits, so the remaining frames are skipped.
			for (int i = 0; i < n && !Quit; i++) Frame();
		}

		public void Wait(float fSeconds)
		{
			// The seconds are rounded to whole frames: 0.5 s at 0.1 s a frame is 5 frames.
			Frames((int)Math.Round(fSeconds / Engine.FrameTime));
		}

		public void Click(float x, float y)
		{
			// The press and the release land on separate frames, so the game sees the button go
			// down and then come up.
			Engine.SetPointer(x, y, true);
			Frames(1);
			Engine.SetPointer(x, y, false);
			Frames(1);
		}

		public void Drag(float x1, float y1, float x2, float y2)
		{
			Engine.SetPointer(x1, y1, true);
			Frames(1);
			for (int i = 1; i <= DragFrames; i++)
			{
				// t runs from 0.1 to 1.0, so the last step lands exactly on (x2, y2) before the
				// release.
				float t = (float)i / DragFrames;
				Engine.SetPointer(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t, true);
				Frames(1);
			}
			Engine.SetPointer(x2, y2, false);
			Frames(1);
		}

		public void Key(KeyCode key)
		{
			Engine.SetKey(key, true);
			Frames(1);
			Engine.SetKey(key, false);
			Frames(1);
		}

		// each live object (path, world position, local scale, texture: - none, "" unnamed) and each GUIText's text (\n for a line break)
		public void Dump()
		{
			foreach (GameObject go in Engine.Objects)
			{
				Vector3 p = go.transform.position, s = go.transform.localScale;
				string szTex = Engine.TextureOf(go);
				// A missing texture prints as - and an unnamed one as "", so neither can be taken
				// for a texture name.
				szTex = szTex == null ? "-" : szTex == "" ? "\"\"" : szTex;
				// Invariant culture with at most three decimals keeps the output the same on any
				// locale.
				m_pOut.WriteLine(string.Format(CultureInfo.InvariantCulture, "obj {0} pos ({1:0.###}, {2:0.###}, {3:0.###}) scale ({4:0.###}, {5:0.###}, {6:0.###}) tex {7}",
					Engine.PathOf(go), p.x, p.y, p.z, s.x, s.y, s.z, szTex));
			}
			// A second pass prints every text line after all the obj lines.
			foreach (GameObject go in Engine.Objects)
			{
				GUIText t = go.guiText;
				// Line breaks are escaped so each text stays on one output line; null text prints
				// as empty.
				if (t != null) m_pOut.WriteLine("text " + Engine.PathOf(go) + ": " + (t.text ?? "").Replace("\n", "\\n"));
			}
		}

		public void Prefs()
		{
			foreach (KeyValuePair<string, object> kv in Engine.Prefs)
			{
				m_pOut.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			}
		}

		// one command line; false once the game has quit
		public bool Run(string szLine)
		{
			// Null separators split on any whitespace, and runs of it give no empty parts.
			string[] p = szLine.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # do nothing.
			if (p.Length == 0 || p[0].StartsWith("#")) return !Quit;
			try
			{
				switch (p[0])
				{
					case "wait": Wait(F(p[1])); break;
					case "click": Click(F(p[1]), F(p[2])); break;
					case "drag": Drag(F(p[1]), F(p[2]), F(p[3]), F(p[4])); break;
					// The key name matches case-insensitively.
					case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true)); break;
					case "dump": Dump(); break;
					case "prefs": Prefs(); break;
					default: Engine.Err.WriteLine("unknown command: " + szLine); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
			{
				// A missing argument, a number that does not parse, or an unknown key name lands
				// here; the error is printed and the commands go on.
				Engine.Err.WriteLine("bad command: " + szLine);
			}
			return !Quit;
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	}

	public static class Program
	{
		// dotnet run --project host -- [SCENE] [--prefs FILE] [--android]
		public static int Main(string[] args)
		{
			// With no arguments, GameTitle runs with no prefs file.
			string szScene = "GameTitle", szPrefs = null;
			bool flagAndroid = false;
			for (int i = 0; i < args.Length; i++)
			{
				// A trailing --prefs has no value, so it falls through and becomes the scene name,
				// which then fails the check below; the last bare argument wins as the scene.
				if (args[i] == "--prefs" && i + 1 < args.Length) szPrefs = args[++i];
				else if (args[i] == "--android") flagAndroid = true;
				else szScene = args[i];
			}
			if (!Game.Scenes.ContainsKey(szScene))
			{
				Console.Error.WriteLine("unknown scene " + szScene + "; scenes: " + string.Join(", ", Game.Scenes.Keys));
				// Exit code 2 marks an unknown scene.
				return 2;
			}
			Game game = new Game();
			game.Start(szScene, szPrefs, flagAndroid);
			string szLine;
			// Reading ends when the game quits or the input ends.
			while (!game.Quit && (szLine = Console.ReadLine()) != null)
			{
				game.Run(szLine);
			}
			return 0;
		}
	}
}
