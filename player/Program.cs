// The player: does the Unity engine's part for the game on a console. It opens the splash scene, runs about 30 frames
// a second in real time, and between frames carries out the commands it reads from standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	const string usage = "commands: look | send OBJECT FUNC [N] | mouse X Y [down|up] | wait SECONDS | quit";

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("logo");
		var commands = new BlockingCollection<string>();
		// Console.ReadLine blocks, so input is read on a background thread and queued for the
		// frame loop; end of input queues quit, and IsBackground lets the process end while that
		// thread still waits on ReadLine.
		new Thread(() =>
		{
			for (string line; (line = Console.ReadLine()) != null;) commands.Add(line);
			commands.Add("quit");
		}) { IsBackground = true }.Start();
		Stopwatch clock = Stopwatch.StartNew();
		// Clock time, in seconds, before which no queued command is taken; only a wait command
		// pushes it forward.
		double next_command = 0;
		for (int frames = 1; !Engine.quit; frames++)
		{
			try
			{
				Engine.Frame();
				// At most one command runs per frame, after that frame's update; a wait 2 taken at
				// 5.0 s holds the next command until 7.0 s.
				if (clock.Elapsed.TotalSeconds >= next_command && commands.TryTake(out string line))
					next_command = clock.Elapsed.TotalSeconds + Do(line);
			}
			catch (Exception e)
			{
				// An exception from a frame or a command, such as a non-number given to send or
				// mouse, is printed and the loop goes on to the next frame.
				Console.WriteLine("error: " + e.Message);
			}
			// Frame n is due n/30 s after start; frame 30 done at 0.9 s sleeps 0.1 s, and a late
			// frame does not sleep, so the loop catches up.
			double ahead = frames * Engine.frame_time - clock.Elapsed.TotalSeconds;
			if (ahead > 0) Thread.Sleep(TimeSpan.FromSeconds(ahead));
		}
	}

	// Carries out one command; returns how many seconds are to pass before the next.
	public static float Do(string line)
	{
		// Empty entries are dropped, so a blank line gives no words and falls to case null, doing
		// nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (word.FirstOrDefault())
		{
			case null:
				break;
			case "look":
				foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null).ToArray()) Look(root.transform, "");
				break;
			// The when guards send commands with too few words to the default, which prints the
			// usage.
			case "send" when word.Length > 2:
				GameObject target = GameObject.Find(word[1]);
				if (!target)
				{
					Console.WriteLine("no active object " + word[1]);
					break;
				}
				// A temporary object carries target, func and value, is clicked once, then queued
				// for destruction at the end of the frame.
				ui_message button = new GameObject("button").AddComponent<ui_message>();
				button.target = target;
				button.func = word[2];
				button.values = word.Length > 3 ? int.Parse(word[3]) : 0;
				button.OnClick();
				Object.Destroy(button.gameObject);
				break;
			case "mouse" when word.Length > 2:
				// Without a fourth word the button is null, so the mouse only moves and its held
				// state stays as it was.
				Input.Mouse(float.Parse(word[1]), float.Parse(word[2]), word.ElementAtOrDefault(3));
				break;
			case "wait" when word.Length > 1:
				return float.Parse(word[1]);
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine(usage);
				break;
		}
		return 0;
	}

	static void Look(Transform t, string indent)
	{
		// An inactive object is skipped together with all its children.
		if (!t.gameObject.activeSelf) return;
		UILabel label = t.gameObject.GetComponent("UILabel") as UILabel;
		string turned = t.rotation.Equals(Quaternion.identity) ? "" : " turned " + t.eulerAngles;
		// An object with a UILabel prints its text in quotes in place of position and turn.
		Console.WriteLine(indent + t.gameObject.name + " " + (label ? "\"" + label.text + "\"" : t.position + turned));
		foreach (Transform child in t) Look(child, indent + "  ");
	}
}
