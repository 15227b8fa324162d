using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh run of the program in the host, as a player starts it, with what it prints kept.
/// </summary>
public class Play {
	public readonly Host Host;
	readonly StringWriter printed = new StringWriter();

	public Play(RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		// A new run of the program starts with the statics as they are declared.
		StaticVariables.HorseId = 1;
		StaticVariables.LevelCounter = 0;
		StaticVariables.soundsEnabled = true;
		StaticVariables.reset();
		Console.SetOut(printed);
		Host = new Host(platform);
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	public string Printed() {
		string text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	public void Click(params string[] buttons) {
		foreach(string button in buttons)
			Host.Click(button);
	}

	public static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	/// <summary>
	/// From the start through the menus to the level's objective panel.
	/// </summary>
	public static Play ToLevel(int level, int unlocked = 1, RuntimePlatform platform = RuntimePlatform.LinuxPlayer) {
		Play play = new Play(platform);
		play.Host.Wait(1.6f);
		PlayerPrefs.SetInt("UnlockedLevels", unlocked);
		play.Click("Play", "Select", "Challenge", "Level" + level);
		play.Host.Wait(0.1f);
		return play;
	}

	public static Play ToFreeMode() {
		Play play = new Play();
		play.Host.Wait(1.6f);
		play.Click("Play", "Select", "FreeMode");
		play.Host.Wait(0.1f);
		return play;
	}

	static readonly string[] Props = { "Tree", "MailBox", "SignBoard", "LampPost", "Fence", "MetalFence", "Barrier", "Barrel", "Container", "Pallet", "Trash", "Wall", "Hydrants", "GassBottle", "BusStop" };

	/// <summary>
	/// Knocks props over until the level has the points.
	/// </summary>
	public static void Score(Play play, int points) {
		for(int i = 1; i <= 10; i++)
			foreach(string prop in Props)
				if(StaticVariables.mScore < points)
					play.Host.Hit(prop + i);
	}
}
