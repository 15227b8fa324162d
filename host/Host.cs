// The console host: it does the engine's part that Unity would. It loads the scenes that the scripts
// ask for, runs frames of 1/60 s and turns typed commands into the player's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Host {

	/// <summary>
	/// Scene names in load order; Engine.Start loads entry 0 first, and Application.loadedLevel is
	/// a scene's index in this array.
	/// </summary>
	public static readonly string[] SceneTable = { "LoadingScene", "MainMenuScene", "HorseSelection", "ModeSelection", "LevelSelection", "FreeModeScene", "Levels" };
	/// <summary>
	/// Each Engine.Step advances game time by this amount times Time.timeScale.
	/// </summary>
	const float FrameTime = 1f / 60;

	/// <summary>
	/// The first scene is built and woken here, so Run can take commands at once.
	/// </summary>
	public Host(RuntimePlatform platform) {
		Engine.Start(SceneTable, Scenes.Build, platform);
	}

	static void Main(string[] args) {
		RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		// The platform is only overridden when the arguments are exactly "--platform" and a name;
		// each input line is one command until input ends.
		if(args.Length == 2 && args[0] == "--platform")
			Enum.TryParse(args[1], out platform);
		Host host = new Host(platform);
		string line;
		while((line = Console.ReadLine()) != null)
			host.Run(line);
	}

	public void Run(string line) {
		// Empty entries are dropped so repeated spaces still split into words, and a blank line
		// does nothing.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(word.Length == 0)
			return;
		// A missing argument throws IndexOutOfRangeException and a bad number throws
		// FormatException; both print "can't read". Any other exception is not caught here.
		try {
			switch(word[0]) {
			case "wait": Wait(Number(word[1])); break;
			case "click": Click(word[1]); break;
			case "key": Key(word[1]); break;
			case "touch": Touch(Number(word[1]), Number(word[2])); break;
			case "untouch": Untouch(); break;
			case "mouse": Mouse(Number(word[1]), Number(word[2]), word[3]); break;
			case "hit": Hit(word[1]); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
			}
		} catch(Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			Console.WriteLine("can't read: " + line);
		}
	}

	static float Number(string text) {
		// Invariant culture makes "0.5" parse the same on any locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	public void Wait(float seconds) {
		// Seconds are rounded to whole frames: 1 s gives 60 steps and 0.01 s gives 0.6, which
		// rounds to 1, while 0.005 s gives 0 steps.
		for(int i = 0; i < Math.Round(seconds / FrameTime); i++)
			Engine.Step(FrameTime);
	}

	/// <summary>
	/// Presses and releases an active button with a live collider, a frame each.
	/// </summary>
	public void Click(string name) {
		// Find skips inactive objects, so a button inside a hidden panel reports "not active".
		GameObject button = GameObject.Find(name);
		Collider collider = button != null ? button.GetComponent<Collider>() : null;
		if(collider == null || !collider.enabled) {
			Console.WriteLine(name + " can't be clicked: " + (button == null ? "not active" : "collider off"));
			return;
		}
		// Down and up go on separate frames, each delivered between Start and Update of its frame.
		Engine.Step(FrameTime, () => Engine.Send(button, "OnMouseDown"));
		Engine.Step(FrameTime, () => Engine.Send(button, "OnMouseUp"));
	}

	public void Key(string name) {
		// The key is held for one frame and released on the next, so Update sees both states.
		Input.SetKey(name, true);
		Engine.Step(FrameTime);
		Input.SetKey(name, false);
		Engine.Step(FrameTime);
	}

	public void Touch(float x, float y) {
		// The touch stays down until Untouch lifts it.
		Input.SetTouch(x, y);
		Engine.Step(FrameTime);
	}

	public void Untouch() {
		Input.LiftTouch();
		Engine.Step(FrameTime);
	}

	public void Mouse(float x, float y, string action) {
		// Only "down" and "up" set the press or release flags; any other word just moves the
		// pointer.
		Input.SetMouse(x, y, action == "down", action == "up");
		Engine.Step(FrameTime);
	}

	public void Hit(string name) {
		GameObject target = GameObject.Find(name);
		if(target == null) {
			Console.WriteLine(name + " can't be hit: not active");
			return;
		}
		// The other object is the active "Player", or null when there is none.
		Collision collision = new Collision { gameObject = GameObject.Find("Player") };
		Engine.Step(FrameTime, () => Engine.Send(target, "OnCollisionEnter", collision));
	}

	/// <summary>
	/// The screen as text: objects with a text, sprite or texture a line each, the others together.
	/// </summary>
	public void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale);
		List<string> others = new List<string>();
		foreach(GameObject g in Engine.objects) {
			if(!g.activeInHierarchy)
				continue;
			// The checks run in this order because a SpriteRenderer is also a Renderer; objects
			// matching none of them are gathered into the "also" line.
			TextMesh text = g.GetComponent<TextMesh>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			Renderer renderer = g.GetComponent<Renderer>();
			Animation animation = g.GetComponent<Animation>();
			if(text != null)
				Console.WriteLine("  " + g.name + " \"" + text.text + "\"");
			else if(sprite != null)
				Console.WriteLine("  " + g.name + " [" + (sprite.sprite != null ? sprite.sprite.name : "") + "]");
			else if(renderer != null)
				Console.WriteLine("  " + g.name + " {" + (renderer.material.mainTexture != null ? renderer.material.mainTexture.name : "") + "}");
			else if(animation != null)
				Console.WriteLine("  " + g.name + " at " + g.transform.position + " heading " + Math.Round(g.transform.eulerAngles.y) + ", playing " + animation.playing);
			else if(g.name == "Main Camera" || g.GetComponent<NavMeshAgent>() != null)
				Console.WriteLine("  " + g.name + " at " + g.transform.position);
			else
				others.Add(g.name);
		}
		Console.WriteLine("  also: " + string.Join(", ", others));
	}
}
