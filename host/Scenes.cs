// The scenes as Unity's editor would have saved them, built in code: only the objects, components,
// tags and inspector links that the game's scripts look up.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	/// <summary>
	/// Each tag gets ten knockable objects, Tag1 to Tag10, through Thing.
	/// </summary>
	static readonly string[] PropTags = { "Tree", "MailBox", "SignBoard", "LampPost", "Fence", "MetalFence", "Barrier", "Barrel", "Container", "Pallet", "Trash", "Wall", "Hydrants", "GassBottle", "BusStop" };

	// Inspector fields whose object has another name
	static readonly Dictionary<string, string> Links = new Dictionary<string, string> {
		{ "player", "Player" }, { "MainCamera", "Main Camera" }, { "JumpButton", "Jump" }, { "PauseObj", "PauseScreen" },
		{ "MainMenuButton", "MainMenu" }, { "RetryButton", "Retry" }, { "NextButton", "Next" }, { "OKbutton", "OK" }
	};

	/// <summary>
	/// Engine.Load calls this after clearing the old objects, and Awake runs only after it returns.
	/// Link comes last so every object exists before fields are filled, and scripts see linked
	/// fields in Awake.
	/// </summary>
	public static void Build(string scene) {
		Camera(scene);
		switch(scene) {
		case "LoadingScene":
			Obj("LoadingScene").AddComponent<LoadingScene>();
			break;
		case "MainMenuScene":
			Button("Sound").AddComponent<SpriteRenderer>();
			Button("Play");
			Button("RateUs");
			Obj("MainMenu").AddComponent<MainMenuClickListeners>();
			break;
		case "HorseSelection":
			Button("Back");
			Button("Select");
			Button("Forward");
			Button("Backward");
			Obj("HorseSelection").AddComponent<HorseSelection>();
			break;
		case "ModeSelection":
			Button("FreeMode");
			Button("Challenge");
			Button("Back");
			Obj("ModeSelection").AddComponent<ModeSelection>();
			break;
		case "LevelSelection":
			GameObject bright = Obj("BrightButtons");
			GameObject dark = Obj("DarkButtons");
			// Ten level buttons go under BrightButtons, with ten plain Dark objects under
			// DarkButtons.
			for(int i = 1; i <= 10; i++) {
				Button("Level" + i, bright);
				Obj("Dark" + i, dark);
			}
			Button("Back");
			Obj("LevelSelection").AddComponent<LevelClickListeners>();
			break;
		default:
			// Every scene name not listed above, FreeModeScene included, builds the free-mode
			// layout; only Levels adds the challenge.
			Gameplay(scene == "Levels");
			break;
		}
		Link();
	}

	static void Camera(string scene) {
		GameObject camera = Obj("Main Camera");
		if(scene == "HorseSelection")
			camera.transform.localPosition = new Vector3(188.4f, 2.89f, 428.35f);
		camera.AddComponent<AudioSource>();
		AudioScript audio = camera.AddComponent<AudioScript>();
		audio.Music = new AudioClip { name = "Music" };
		audio.ButtonClick = new AudioClip { name = "Click" };
		// Nine clips named Effect0 to Effect8, so playMusic takes sound indices 0 to 8.
		audio.Sounds = new AudioClip[9];
		for(int i = 0; i < audio.Sounds.Length; i++)
			audio.Sounds[i] = new AudioClip { name = "Effect" + i };
	}

	/// <summary>
	/// FreeModeScene, or Levels with the challenge's panels and HUD. In Levels the controls sit in
	/// Buttons, which MainScript hides while a panel is open.
	/// </summary>
	static void Gameplay(bool challenge) {
		GameObject player = Obj("Player");
		player.tag = "Player";
		Animation animation = player.AddComponent<Animation>();
		foreach(string clip in new[] { "Idle", "Trot", "Gallop", "Jump" })
			animation.states[clip] = new AnimationState { length = clip == "Jump" ? 1.2f : 1 };
		animation.Play("Idle");
		player.AddComponent<CharacterController>();
		Obj("Horse", player).AddComponent<Renderer>();
		player.AddComponent<ClickListeners>();
		Obj("Score").AddComponent<TextMesh>();

		// In free mode the controls are top-level objects. In Levels they are children of Buttons,
		// so deactivating Buttons hides them and blocks their clicks.
		GameObject buttons = challenge ? Obj("Buttons") : null;
		GameObject knob = Obj("JoyStick", Obj("Controls", buttons));
		knob.transform.localPosition = new Vector3(0.12f, 0.15f, 0);
		// The inset is a 64-pixel square centred on the viewport point; on an 800-pixel-wide
		// screen it spans x from 64 to 128.
		knob.AddComponent<GUITexture>().pixelInset = new Rect(-32, -32, 64, 64);
		if(challenge)
			knob.AddComponent<PlayerJoyStickMouse>();
		else
			knob.AddComponent<PlayerJoyStick>();
		Button("Jump", buttons);
		Button("Pause", buttons);
		// The pause panel starts inactive and holds its own MainMenu and Retry buttons.
		FailPanel("PauseScreen");

		foreach(string tag in PropTags)
			for(int i = 1; i <= 10; i++)
				Thing(tag, i);
		for(int i = 1; i <= 5; i++) {
			GameObject car = Thing("Car", i);
			CarMovement movement = car.AddComponent<CarMovement>();
			movement.mNavMeshAgent = car.AddComponent<NavMeshAgent>();
			movement.WayPoints = new Transform[4];
			for(int k = 0; k < 4; k++) {
				movement.WayPoints[k] = Obj("Car" + i + "Point" + k).transform;
				// z uses integer division, so for Car1 the points are (30,0,0), (50,0,0),
				// (50,0,20) and (30,0,20): a 20 by 20 square offset 30 per car.
				movement.WayPoints[k].position = new Vector3(30 * i + 20 * (k == 1 || k == 2 ? 1 : 0), 0, 20 * (k / 2));
			}
		}
		for(int i = 1; i <= 7; i++) {
			// Five planes, six helicopters and seven tanks.
			if(i <= 5)
				Thing("Plane", i);
			if(i <= 6)
				Thing("Heli", i);
			Thing("Tank", i);
		}
		if(challenge)
			Challenge();
	}

	static void Challenge() {
		GameObject objective = Obj("Objective");
		// Objective stays active, unlike the other panels, and its OK button is clickable from the
		// start.
		objective.AddComponent<OkButton>();
		Button("OK", objective);
		GameObject[] objectives = new GameObject[10];
		for(int i = 0; i < 10; i++)
			objectives[i] = Obj("Objective" + (i + 1), objective);
		Button("Next", Panel<GameCompletionClickListeners>("ObjSuccess"));
		FailPanel("ObjFail");

		GameObject bars = Obj("Bars");
		Text("TimeText", bars);
		GameObject scoreBar = Obj("ScoreBar", bars);
		Text("ScoreText", scoreBar);
		Text("ScoreTotalText", scoreBar);
		GameObject elementBar = Obj("ElementBar", bars);
		elementBar.AddComponent<SpriteRenderer>();
		Text("CarText", elementBar);
		Text("CarTotal", elementBar);
		Obj("Arrow");
		Text("ObjText", null);
		Text("ObjText2", null);
		// The array is set here because Link fills only GameObject, Transform and TextMesh fields;
		// since the field is then non-null, Link skips it. Index 0 holds Objective1.
		Obj("MainScript").AddComponent<MainScript>().Objectives = objectives;
	}

	/// <summary>
	/// A prop or vehicle the horse can knock over: kinematic until hit. Vehicles have a child.
	/// </summary>
	static GameObject Thing(string tag, int number) {
		GameObject thing = Obj(tag + number);
		thing.tag = tag;
		thing.AddComponent<Rigidbody>().isKinematic = true;
		thing.AddComponent<CollisionWithObjects>();
		// Only vehicles get a child object named with a Body suffix.
		if(tag == "Car" || tag == "Plane" || tag == "Heli" || tag == "Tank")
			Obj(tag + number + "Body", thing);
		return thing;
	}

	static GameObject Panel<T>(string name) where T : Component, new() {
		GameObject panel = Obj(name);
		// Deactivating the panel before adding T means T gets no Awake or Start until the panel is
		// shown, and GameObject.Find cannot reach the panel's buttons meanwhile.
		panel.SetActive(false);
		panel.AddComponent<T>();
		return panel;
	}

	static void FailPanel(string name) {
		GameObject panel = Panel<GameFailerClickListeners>(name);
		// PauseScreen and ObjFail both contain MainMenu and Retry. Link searches the script's own
		// object first, so each panel's listener gets its own buttons.
		Button("MainMenu", panel);
		Button("Retry", panel);
	}

	static GameObject Obj(string name, GameObject parent = null) {
		GameObject g = new GameObject(name);
		if(parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static GameObject Button(string name, GameObject parent = null) {
		GameObject button = Obj(name, parent);
		button.AddComponent<DialogButton>();
		// The enabled collider lets Host.Click accept the button, and DialogButton receives the
		// mouse messages.
		button.AddComponent<BoxCollider>();
		return button;
	}

	static void Text(string name, GameObject parent) {
		Obj(name, parent).AddComponent<TextMesh>();
	}

	/// <summary>
	/// Fills each script's empty GameObject, Transform and TextMesh fields with the object of that
	/// name: the nearest in the script's own object first, else anywhere in the scene.
	/// </summary>
	static void Link() {
		foreach(GameObject owner in Engine.objects)
			foreach(Component script in owner.components)
				foreach(FieldInfo field in script.GetType().GetFields()) {
					// Only public fields that are still null are filled; value-type fields box to
					// non-null and are skipped.
					if(!(script is MonoBehaviour) || field.GetValue(script) != null)
						continue;
					// A field with no entry in Links looks for an object with its own name; for
					// example, the field "player" looks for "Player".
					string name = Links.GetValueOrDefault(field.Name, field.Name);
					// The scene-wide fallback also finds inactive objects, unlike GameObject.Find;
					// when nothing matches, the field stays null.
					GameObject target = Named(owner.transform, name) ?? Engine.objects.Find(g => g.name == name);
					if(target == null)
						continue;
					if(field.FieldType == typeof(GameObject))
						field.SetValue(script, target);
					else if(field.FieldType == typeof(Transform))
						field.SetValue(script, target.transform);
					else if(field.FieldType == typeof(TextMesh))
						field.SetValue(script, target.GetComponent<TextMesh>());
				}
	}

	static GameObject Named(Transform root, string name) {
		// Depth-first search with the root first and then children in the order they were added;
		// the first match wins, and inactive objects count.
		if(root.gameObject.name == name)
			return root.gameObject;
		foreach(Transform child in root.children) {
			GameObject found = Named(child, name);
			if(found != null)
				return found;
		}
		return null;
	}
}
