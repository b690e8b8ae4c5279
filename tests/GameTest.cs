using System;
using System.IO;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on fresh PlayerPrefs and drives the scenes as the player program builds them.
public abstract class GameTest
{
	/// <summary>
	/// Scenes are registered once, before any test opens one.
	/// </summary>
	static GameTest() => Scenes.Register();

	protected GameTest()
	{
		// PlayerPrefs and these statics outlive a test, so each one resets them; tests run one at
		// a time because they share them and Console.Out.
		PlayerPrefs.DeleteAll();
		loading.plane_id = loading.select_mission = loading.select_stage = loading.bosstype = 0;
		loading.acefight = loading.gamestart = loading.showad = false;
		GoogleIAB.paid = Engine.quit = false;
	}

	protected static void Open(string scene)
	{
		Engine.Load(scene);
		Engine.Frame();
	}

	// A command of the player program, then a frame, as the player runs them.
	protected static void Do(string command)
	{
		Program.Do(command);
		Engine.Frame();
	}

	protected static void Press(string func, int value = 0) => Do("send ui " + func + " " + value);

	protected static GameObject Find(string name) => GameObject.Find(name);

	protected static T Part<T>(string name) where T : Component => (T)Find(name).GetComponent(typeof(T).Name);

	protected static string Label(string name) => Part<UILabel>(name).text;

	protected static string Output(Action act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// The console is put back even when the action throws.
		try { act(); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
