using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The game started in-process by the host, as `dotnet run --project host` starts it,
// on a prefs file of its own (seeded with the given saved values).
public sealed class GameRun : IDisposable
{
	public readonly Host.Game Game;
	public readonly StringWriter Out = new StringWriter();
	public readonly StringWriter Err = new StringWriter();
	public readonly string PrefsFile;

	public GameRun(string szScene, params object[] prefs) : this(szScene, false, prefs) { }

	public GameRun(string szScene, bool flagAndroid, params object[] prefs)
	{
		PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
		// prefs: key, value, key, value … (int, float or string)
		List<string> lines = new List<string>();
		for (int i = 0; i + 1 < prefs.Length; i += 2)
		{
			object v = prefs[i + 1];
			string szType = v is int ? "i" : v is float ? "f" : "s";
			lines.Add(szType + "\t" + prefs[i] + "\t" + Convert.ToString(v, CultureInfo.InvariantCulture));
		}
		File.WriteAllLines(PrefsFile, lines);
		Game = Begin(szScene, flagAndroid);
	}

	GameRun(GameRun pBefore, string szScene)
	{
		PrefsFile = pBefore.PrefsFile;
		Game = Begin(szScene, false);
	}

	Host.Game Begin(string szScene, bool flagAndroid)
	{
		// a new process: the game's static state as it starts
		foreach (Type t in typeof(GlobalData).Assembly.GetTypes())
		{
			if (t.TypeInitializer != null && !t.ContainsGenericParameters) t.TypeInitializer.Invoke(null, null);
		}
		Host.Game pGame = new Host.Game(Out, Err);
		Engine.SetRandomSeed(1);
		pGame.Start(szScene, PrefsFile, flagAndroid);
		return pGame;
	}

	// the same profile started again, as a restart of the host with the same --prefs file
	public GameRun Restart(string szScene)
	{
		return new GameRun(this, szScene);
	}

	public void Run(params string[] commands)
	{
		foreach (string c in commands) Game.Run(c);
	}

	public string Log { get { return Out.ToString(); } }

	public int PrefInt(string szKey) { return PlayerPrefs.GetInt(szKey, 0); }

	public void Dispose()
	{
		File.Delete(PrefsFile);
	}
}
