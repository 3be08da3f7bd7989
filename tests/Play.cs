using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and reads what `show` prints.</summary>
static class Play
{
	public static Host Menu()
	{
		PlayerPrefs.DeleteAll();
		return Start();
	}

	public static Host Start()
	{
		Console.SetOut(TextWriter.Null);
		return new Host();
	}

	public static Host Game()
	{
		Host host = Menu();
		host.Execute("click PlayButton");
		host.Execute("wait 0.1");
		return host;
	}

	public static string Value(string shown, string key)
	{
		return shown.Split('\n').First(line => line.StartsWith(key + ": ")).Substring(key.Length + 2);
	}

	public static string[] List(string shown, string key)
	{
		return Value(shown, key).Split(", ");
	}

	public static GameObject Find(string name)
	{
		return Engine.Objects.First(go => go.name == name && go.activeInHierarchy);
	}

	public static string Output(Func<string> action)
	{
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		string returned = action();
		Console.SetOut(TextWriter.Null);
		return writer + returned;
	}

	/// <summary>What a hit sends to the enemies of the present wave: soldiers by GetDamage, tanks by rocket.</summary>
	public static void KillWave(Host host)
	{
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Wave1"))
		{
			enemy.SendMessage("GetDamage", SendMessageOptions.DontRequireReceiver);
			enemy.SendMessage("GetDamageByRocket", SendMessageOptions.DontRequireReceiver);
		}
		host.Execute("wait 0.04");
	}
}
