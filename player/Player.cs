// The host's part, which Unity plays in the game: it builds each scene's objects, wired as the
// scenes wire them, and runs the commands typed on standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Player {
	// The loaded scene's objects by name.
	public static Dictionary<string, GameObject> objects;
	// Objects that the code shows when their moment comes start inactive.
	static readonly string[] hidden = "loading lockDialog page2 SaveMe pauseMenu InSideCamera1 InSideCamera2 patch patch2 patch3 patch4 patch5 skipLevelDialogue NextBtnSkip crash timeUp levelComplete nextButton".Split(' ');

	static void Main(string[] args) {
		Run(args.Length > 0 ? args[0] : "Level Selection", Console.In);
	}

	public static void Run(string scene, TextReader input) {
		// LoadLevel only records the scene; Load calls the build hook set just before it, so the
		// objects exist before the first command.
		PlayerLoop.build = Build;
		Application.LoadLevel(scene);
		PlayerLoop.Load();
		for (string line; (line = input.ReadLine()) != null;) {
			// Runs of spaces give no empty words, and a blank line is skipped.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				continue;
			// A name may hold spaces: it is the rest of the line, less a trailing tag.
			string name = string.Join(" ", word.Skip(1)), inner = string.Join(" ", word.Skip(1).SkipLast(1));
			try {
				// Every command but set first starts behaviours not yet started, so set lines at
				// the top reach PlayerPrefs before any Start reads them.
				if (word[0] != "set")
					PlayerLoop.Start();
				switch (word[0]) {
				case "wait":
					Wait(float.Parse(word[1]));
					break;
				case "click":
					// Raycast hits the pointed object only while it is active, and button 0's
					// release lasts for one frame.
					Physics.pointed = objects[name];
					Input.up[0] = true;
					Wait(0f);
					break;
				case "call":
					// Takes the first component, on any object, whose type name is word[1]; if
					// there is none, First throws and the catch below prints it. A missing method
					// is only reported, and Receive then does nothing.
					Component component = objects.Values.Select(o => o.GetComponent(word[1])).First(c => c != null);
					if (component.GetType().GetMethod(word[2]) == null)
						Console.WriteLine(word[1] + " has no method " + word[2]);
					component.Receive(word[2], word.Length > 3 ? word[3] : null);
					break;
				case "enter":
				case "exit":
				case "hit":
					// The last word names the zone, which is made when missing and tagged with its
					// own name; the rest of the line names the object that gets the message.
					GameObject zone = Get(word[^1]);
					zone.tag = word[^1];
					if (word[0] == "hit")
						objects[inner].SendMessage("OnCollisionEnter", new Collision { gameObject = zone });
					else
						objects[inner].SendMessage(word[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", zone.GetComponent<Collider>());
					break;
				case "drag":
					int button = int.Parse(word[1]);
					// Presses at the middle of the 800 × 480 screen for one frame, moves by the
					// given x and y, holds, then releases for one frame: 'drag 0 100 0 0.5' holds
					// at (500, 240) for 30 frames.
					Input.mousePosition = new Vector3(400f, 240f, 0f);
					Input.down[button] = Input.held[button] = true;
					Wait(0f);
					Input.down[button] = false;
					Input.mousePosition += new Vector3(float.Parse(word[2]), float.Parse(word[3]), 0f);
					Wait(float.Parse(word[4]));
					Input.held[button] = false;
					Input.up[button] = true;
					Wait(0f);
					break;
				case "key":
					Input.key = Enum.Parse<KeyCode>(word[1]);
					Wait(0f);
					break;
				case "set":
					// 'set Level 3' saves an int, and GetString then reads that key as an empty
					// string.
					if (int.TryParse(word[2], out int number))
						PlayerPrefs.SetInt(word[1], number);
					else
						PlayerPrefs.SetString(word[1], word[2]);
					break;
				case "show":
					Show(name);
					break;
				default:
					Console.WriteLine("unknown command: " + word[0]);
					break;
				}
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
			// This runs after every command, failed ones too, so a click or key lasts only one
			// command; Load then builds any scene asked for before the next line runs.
			Physics.pointed = null;
			Input.up = new bool[3];
			Input.key = null;
			PlayerLoop.Load();
		}
	}

	// Runs frames of 1/60 s for that long, and one frame at least.
	static void Wait(float seconds) {
		// 'wait 1.5' runs 90 frames and 'wait 0.1' six; 'wait 0.001' rounds to none but still runs
		// one.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds * 60f)); i++)
			PlayerLoop.Frame(1f / 60f);
	}

	static void Show(string name) {
		// 'show prefs' lists every saved value, sorted by key.
		if (name == "prefs") {
			foreach (KeyValuePair<string, object> pref in PlayerPrefs.saved)
				Console.WriteLine(pref.Key + " = " + pref.Value);
			return;
		}
		GameObject o = objects[name];
		Transform t = o.transform;
		string line = $"{name}: {(o.activeSelf ? "active" : "inactive")}, position {t.position}, scale {t.localScale}, rotation {t.rotation}";
		string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
		if (text != null)
			line += $", text \"{text}\"";
		if (o.GetComponent<SpriteRenderer>()?.sprite is Sprite sprite)
			line += ", sprite " + sprite.name;
		if (o.animation?.played is string played)
			line += ", animation " + played;
		if (o.audio != null)
			line += $", pitch {o.audio.pitch:F2}";
		Console.WriteLine(line);
	}

	static GameObject Get(string name) {
		// Every name used gets an object with a Collider, for clicks and triggers; names in the
		// hidden list start inactive.
		if (!objects.TryGetValue(name, out GameObject o)) {
			objects[name] = o = new GameObject(name);
			o.AddComponent<Collider>();
			o.SetActive(!hidden.Contains(name));
		}
		return o;
	}

	/// <summary>
	/// Add calls with one name share one object, so 'Hud Camera' holds both a HudCameraScript and a
	/// Camera.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => Get(name).AddComponent<T>();

	static void Build(string scene) {
		Console.WriteLine("scene: " + scene);
		objects = new Dictionary<string, GameObject>();
		if (scene == "Level Selection") {
			// The tag lets Camera.main find this camera.
			Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
			LevelSelection selection = Add<LevelSelection>("LevelSelection");
			selection.levelButton = new Button[15];
			for (int i = 0; i < selection.levelButton.Length; i++) {
				selection.levelButton[i] = Add<Button>("Level" + (i + 1));
				// GetChild(0) on a level button's transform then gives its lock's transform.
				Get("Lock" + (i + 1)).transform.SetParent(selection.levelButton[i].transform);
			}
		} else if (scene == "Game Over") {
			Add<Camera>("Main Camera").gameObject.tag = "MainCamera";
			Add<GameOver>("GameOver");
			foreach (string text in new[] { "levelTxt", "timeTxt", "earningTxt", "totalEarningTxt" })
				Add<TextMesh>(text);
			Get("dialog").transform.position = Get("newdialog").transform.position = new Vector3(0f, -5f, 0f);
		} else if (scene.StartsWith("Level") && int.TryParse(scene.Substring(5), out _)) {
			BuildLevel();
		}
		// A public field gets the scene's object of its name, made when there is none.
		foreach (MonoBehaviour behaviour in objects.Values.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())) {
			foreach (FieldInfo field in behaviour.GetType().GetFields().Where(f => f.GetValue(behaviour) == null)) {
				if (field.FieldType == typeof(GameObject))
					field.SetValue(behaviour, Get(field.Name));
				if (field.FieldType == typeof(Text))
					field.SetValue(behaviour, Add<Text>(field.Name));
			}
		}
	}

	static void BuildLevel() {
		HudCameraScript hud = Add<HudCameraScript>("Hud Camera");
		hud.HudCamera = Add<Camera>("Hud Camera");
		hud.Vehicels = new[] { Vehicle("Vehicle"), Vehicle("Vehicle2") };
		hud.InSideCameras = new[] { Get("InSideCamera1"), Get("InSideCamera2") };
		Add<Camera>("OutSideCamera").gameObject.tag = "MainCamera";
		Get("CameraTarget").tag = "CameraTarget";
		Add<SmoothFollowCSharp>("OutSideCamera").target = Get("CameraTarget").transform;
		Add<Animation>("objectiveDialog");
		Add<Animation>("lifesRemaining");
		Add<SpriteRenderer>("levelStrip");
		Get("bucket").transform.position = new Vector3(0f, 0f, -2f);
		Add<showpatches>("bucket");
		Add<bucketup>("bucketup").center = Get("bucket");
		Add<bucketdown>("bucketdown").center = Get("bucket");
		Add<scaleup>("scaleup").center = Get("arm");
		Add<scaledown>("scaledown").center = Get("arm");
		Add<newcam>("Free Camera");
		Add<makejoint>("jointbraker");
		Get("Ending Position");
		Add<stoneending>("stone");
	}

	static GameObject Vehicle(string name) {
		Add<AudioSource>(name);
		return Add<DriveScript>(name).gameObject;
	}
}
