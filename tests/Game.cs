using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the player on typed commands, as a person would, each run a fresh process in
/// effect: its own folder and PlayerPrefs file, and the scripts' static fields at their start.</summary>
public class Game
{
	public readonly string Folder = Directory.CreateTempSubdirectory("game").FullName;
	public string Output = "";

	public Game(string language = "en-US")
	{
		CultureInfo.CurrentUICulture = new CultureInfo(language);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Folder, "prefs.txt"));
		Directory.SetCurrentDirectory(Folder);
	}

	/// <summary>Runs the player from its first scene; returns what it printed.</summary>
	public string Run(string commands, params string[] args)
	{
		foreach (FieldInfo f in typeof(JuegoScript).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
		var output = new StringWriter();
		Player.Run(args, new StringReader(commands.Replace("; ", "\n")), output);
		Output = output.ToString();
		Assert.DoesNotContain("error", Output);
		return Output;
	}

	/// <summary>Writes integer PlayerPrefs ("Key=1; Other=2") before a run, as an earlier run left them.</summary>
	public void Prefs(string pairs)
	{
		File.WriteAllLines(Path.Combine(Folder, "prefs.txt"), pairs.Split("; ").Select(p => p.Replace("=", "\tint\t")));
	}

	/// <summary>Changes integer PlayerPrefs ("Key=1; Other=2") in the profile an earlier run left.</summary>
	public void Set(string pairs)
	{
		string file = Path.Combine(Folder, "prefs.txt");
		var lines = File.ReadAllLines(file).ToList();
		foreach (string pair in pairs.Split("; "))
		{
			string key = pair.Split('=')[0];
			lines.RemoveAll(l => l.StartsWith(key + "\t"));
			lines.Add(pair.Replace("=", "\tint\t"));
		}
		File.WriteAllLines(file, lines);
	}

	/// <summary>A profile in which every level reached its targets, then the given changes.</summary>
	public void PassEveryLevel(string pairs)
	{
		Run("wait 1");
		for (int i = 1; i <= 21; i++) Set("Lvl" + i + "HiScore=5000");
		Set(pairs);
	}

	/// <summary>A stored PlayerPrefs value, as the file holds it ("" when absent).</summary>
	public string Pref(string key)
	{
		string line = File.ReadAllLines(Path.Combine(Folder, "prefs.txt")).FirstOrDefault(l => l.StartsWith(key + "\t"));
		return line == null ? "" : line.Split('\t')[2];
	}

	/// <summary>What the last run printed after the last time it printed marker.</summary>
	public string After(string marker)
	{
		int at = Output.LastIndexOf(marker);
		Assert.True(at >= 0, marker + " never printed");
		return Output.Substring(at + marker.Length);
	}

	/// <summary>The last line of show's output about one element.</summary>
	public string Shown(string name)
	{
		return Output.Split('\n').Last(l => l.StartsWith("gui " + name + " ") || l.StartsWith("object " + name + " ") || l.StartsWith("drawn ") && l.Contains("\"" + name + "\""));
	}
}
