/*
 * Runs the game's scripts from text commands, one per line, read from the file named or from
 * standard input. Main sets Build as the engine's scene builder, then hands each line to Command.
 * Build sets up the same objects and inspector values for every scene index, using the screen size
 * and ad fill flags that the "screen" and "ads" commands stored. Command turns most other commands
 * into one frame: it finds the named object, wraps the input messages in an action, and passes
 * that to PlayerLoop.Frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: does the Unity player's part for the game's scripts. It builds the one scene
/// in code, runs the frames, and turns typed lines, from standard input or the file named, into
/// the player's input.
/// </summary>
public static class Example {
	// Counted from the next scene built.
	static int screenWidth = 1080;
	static int screenHeight = 1920;
	static bool audienceFills;
	static bool admobFills;

	public static void Main(string[] args) {
		PlayerLoop.BuildScene = Build;
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		for (string line; (line = input.ReadLine()) != null; )
			Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
	}

	/// <summary>
	/// If the current scene already has an object with this name, the component goes on it, so
	/// "Camera" and "Bottle" each end up with several components on one object.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() {
		return (GameObject.Find(name) ?? new GameObject(name)).AddComponent<T>();
	}

	// An icon: its image, and the store link that the promotion fills.
	static T Icon<T>(string name) where T : Component, new() {
		Add<WebLauncher>(name);
		return Add<T>(name);
	}

	/// <summary>
	/// The same scene whatever build index is loaded; these are the inspector's values.
	/// </summary>
	static void Build(int index) {
		// These values are copied here because PlayerLoop runs the scripts' Awake only after this
		// builder returns.
		Screen.width = screenWidth;
		Screen.height = screenHeight;
		AudienceNetwork.AdSettings.fill = audienceFills;
		admob.Admob.fill = admobFills;
		Add<Camera>("Camera");
		Add<CameraAndroidFix>("Camera");
		Banner banner = Add<Banner>("Banner");
		banner.dontDestroyOnReset = true;
		banner.useFacebookEventLogger = true;
		Add<Rigidbody2D>("Bottle");
		Add<SpriteRenderer>("Bottle");
		ThrowBottleScript bottle = Add<ThrowBottleScript>("Bottle");
		bottle.distMultiplier = 100;
		bottle.maxDist = 3;
		bottle.maxCumulativeDraggingTime = 60;
		bottle.bannerGO = banner;
		new GameObject("Floor").tag = "Floor";
		bottle.scoreText = Add<Text>("Score");
		bottle.maxScoreText = Add<Text>("MaxScore");
		Add<SpriteRenderer>("Selector");
		CurrentBottleSelector selector = Add<CurrentBottleSelector>("Selector");
		selector.spriteWater = new Sprite { name = "water" };
		selector.spriteMonster = new Sprite { name = "monster" };
		selector.spriteCola = new Sprite { name = "cola" };
		selector.spriteBeer = new Sprite { name = "beer" };
		Add<SelectBottle>("Next");
		Add<SelectBottleBackwards>("Back");
		Add<SelectBottleFromCurrent>("Play");
		Add<LoadScene>("Start").sceneNumber = 2;
		Add<ResetGameOnClick>("Reset");
		Add<Share>("Share").mensaje = "My best throw!";
		LoadCrossadSystem crossad = Add<LoadCrossadSystem>("Crossad");
		crossad.packageName = "com.example.game";
		crossad.sceneNumber = 1;
		crossad.icon1 = Icon<SpriteRenderer>("Icon1");
		crossad.icon2 = Icon<SpriteRenderer>("Icon2");
		crossad.icon3 = Icon<SpriteRenderer>("Icon3");
		crossad.eIcon1 = Icon<Image>("ExitIcon1");
		crossad.eIcon2 = Icon<Image>("ExitIcon2");
		crossad.eIcon3 = Icon<Image>("ExitIcon3");
		crossad.exitDialogWithIcons = new GameObject("ExitDialog");
		crossad.exitDialogWithoutIcons = new GameObject("ExitDialogNoIcons");
		// This finds the object rather than making it, so it depends on "Start" being added
		// earlier; if that line moved below this one, startButton would be null.
		crossad.startButton = GameObject.Find("Start");
	}

	static void Command(string[] words) {
		if (words.Length == 0 || words[0].StartsWith("#"))
			return;
		switch (words[0]) {
		case "screen":
			// "screen" and "ads" return before any frame runs, so if they come before the first
			// other command, they shape scene 0.
			screenWidth = int.Parse(words[1]);
			screenHeight = int.Parse(words[2]);
			return;
		case "ads":
			// Any second word other than "audience" sets the AdMob flag, and any third word other
			// than "fill" turns fill off.
			if (words[1] == "audience")
				audienceFills = words[2] == "fill";
			else
				admobFills = words[2] == "fill";
			return;
		}
		// The first scene is built with the first frame.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex < 0)
			PlayerLoop.Frame();
		// For move, land, key and frames, the second word is not a name: the lookup still runs,
		// but only the five object commands check its result.
		GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
		if (target == null && new[] { "press", "release", "tap", "button", "show" }.Contains(words[0])) {
			Console.WriteLine("No object " + string.Join(" ", words.Skip(1)));
			return;
		}
		// The action runs inside the frame at the end, after FixedUpdate and before Update;
		// commands that leave it null still run that frame.
		Action events = null;
		switch (words[0]) {
		case "press":
			events = () => target.SendMessage("OnMouseDown");
			break;
		case "release":
			events = () => target.SendMessage("OnMouseUp");
			break;
		case "tap":
			events = () => {
				target.SendMessage("OnMouseDown");
				target.SendMessage("OnMouseUp");
			};
			break;
		case "button":
			events = () => target.SendMessage(words[2]);
			break;
		case "move":
			// The move adds to the pointer, so "move 0 2" from (0, 0) leaves it at (0, 2), and the
			// next press starts from there.
			Input.mousePosition = new Vector3(Input.mousePosition.x + float.Parse(words[1]), Input.mousePosition.y + float.Parse(words[2]), 0);
			break;
		case "land":
			GameObject bottle = GameObject.Find("Bottle");
			// Any word other than "upright" lays the bottle along x. The collision is sent at
			// once, outside any frame, and then two frames run: this one and the one at the end.
			bottle.transform.up = words[1] == "upright" ? Vector3.up : new Vector3(1, 0, 0);
			bottle.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find("Floor") });
			PlayerLoop.Frame();
			break;
		case "key":
			// keyDown is seen in this frame and cleared at its end; keyUp is then set for the
			// closing frame.
			KeyCode key = Enum.Parse<KeyCode>(words[1]);
			Input.keyDown = key;
			PlayerLoop.Frame();
			Input.keyUp = key;
			break;
		case "frames":
			// The count starts at 1 because the closing frame is the last one: "frames 3" runs two
			// frames here plus that one, and "frames 0" still runs one.
			for (int i = 1; i < int.Parse(words[1]); i++)
				PlayerLoop.Frame();
			break;
		case "show":
			// Runs no frame, and lists only the public instance fields declared on each
			// component's own class.
			Console.WriteLine(target.name + (target.activeSelf ? " active" : " inactive"));
			foreach (Component component in target.GetComponents<Component>())
				foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					Console.WriteLine("  " + component.GetType().Name + "." + field.Name + " = " + field.GetValue(component));
			return;
		default:
			Console.WriteLine("Unknown command " + words[0]);
			return;
		}
		PlayerLoop.Frame(events);
	}
}
