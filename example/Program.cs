// The start: a console host doing the engine's part. It builds each scene's objects as the scene
// would hold them, runs frames, and passes on keys and UI clicks typed on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Seconds per frame before Time.timeScale scales them; "frame 420" at scale 1 advances 420 ×
	/// 0.25 = 105 seconds.
	/// </summary>
	public const float FrameTime = 0.25f;

	/// <summary>
	/// A static constructor runs before Program is first used, so Engine.Load has this scene
	/// builder even when tests call Run without Main.
	/// </summary>
	static Program() { Engine.build = Build; }

	public static void Main() {
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line) {
		// Splitting in two keeps spaces in the arguments: "call PauseMenu.Control Steering Wheel"
		// gives "call" and the rest, which Call splits once more.
		var words = line.Trim().Split(' ', 2);
		var rest = words.Length > 1 ? words[1] : "";
		try {
			switch (words[0]) {
			case "scene": Engine.Load(rest); break;
			// No count means one frame; a count of 0 or less runs none, and a non-number throws
			// and is reported below.
			case "frame": for (int i = rest == "" ? 1 : int.Parse(rest); i > 0; i--) Engine.Frame(FrameTime); break;
			// The key counts as down only in the next frame, which clears it after Update; a name
			// not in KeyCode throws.
			case "key": Engine.Press((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "call": Call(rest.Split(' ', 2)); break;
			case "set": Set(rest.Split(' ', 2)); break;
			case "pref": Pref(rest.Split(' ', 2)); break;
			case "show": Show(); break;
			case "": break;
			default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		} catch (Exception e) {
			// Reflection wraps an invoked script's exception in TargetInvocationException, so the
			// inner message is printed.
			Console.WriteLine((e.InnerException ?? e).Message);
		}
	}

	static Component Find(string type) {
		// Matches the simple type name in scene order; with several components of one type, only
		// the first is reachable.
		var found = Engine.objects.SelectMany(o => o.components).FirstOrDefault(c => c.GetType().Name == type);
		if (found == null) throw new Exception("no " + type + " in this scene");
		return found;
	}

	// call TYPE.METHOD [ARGUMENT]
	static void Call(string[] words) {
		var name = words[0].Split('.');
		var target = Find(name[0]);
		var method = target.GetType().GetMethod(name[name.Length - 1]);
		// The type is looked up first, so an unknown type reports "no TYPE" before this check.
		if (name.Length != 2 || method == null) throw new Exception("no method " + words[0]);
		// A one-parameter method gets the rest of the line as one string, or "" if there is none;
		// any other method is called with no arguments.
		method.Invoke(target, method.GetParameters().Length == 1 ? new object[] { words.Length > 1 ? words[1] : "" } : null);
	}

	// set TYPE.FIELD[.FIELD] VALUE
	static void Set(string[] words) {
		var path = words[0].Split('.');
		object target = Find(path[0]);
		FieldInfo field = null;
		// Each step past the first reads the field found at the previous step:
		// "PauseMenu.musicToggle.isOn" takes the Toggle in musicToggle, then its isOn.
		for (int i = 1; i < path.Length; i++) {
			if (field != null) target = field.GetValue(target);
			field = target.GetType().GetField(path[i]);
			if (field == null) throw new Exception("no field " + path[i]);
		}
		// Invariant culture makes "12.1" parse with a dot on any system.
		field.SetValue(target, Convert.ChangeType(words[1], field.FieldType, CultureInfo.InvariantCulture));
	}

	// pref KEY VALUE: a whole number is saved as an int, anything else as a string.
	static void Pref(string[] words) {
		int number;
		// The kind matters because GetInt gives 0 for a key saved as a string: "pref Money 2000"
		// saves an int, "pref Language TR" a string.
		if (int.TryParse(words[1], out number)) PlayerPrefs.SetInt(words[0], number);
		else PlayerPrefs.SetString(words[0], words[1]);
	}

	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName + ", time scale " + Time.timeScale + ", all audio " + (AudioListener.pause ? "paused" : "on"));
		foreach (var o in Engine.objects) {
			var line = "  " + o.name + (o.activeSelf ? "" : " (hidden)");
			if (!o.transform.position.Equals(default(Vector3))) line += " at " + o.transform.position;
			foreach (var c in o.components) {
				if (c is Text text) line += " \"" + text.text + "\"";
				if (c is Image image && image.sprite != null) line += " [" + image.sprite.name + "]";
				if (c is AudioSource audio) line += audio.isPlaying ? " playing" : " paused";
				if (c is CarDrifting car) line += " language \"" + car.language + "\"";
			}
			Console.WriteLine(line);
		}
		Console.WriteLine("steering: accelerometer " + RCC_Settings.Instance.useAccelerometerForSteering + ", steering wheel " + RCC_Settings.Instance.useSteeringWheelForSteering);
		Console.WriteLine("prefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
	}

	static void Build(string name) {
		var ads = new GameObject("Ads");
		// Every scene starts with these ad components; they are created first, so each frame they
		// get Awake, Start and Update before the scene's own scripts.
		foreach (var type in new[] { typeof(ReklamScript), typeof(banner), typeof(ÖD), typeof(ShowAdv) }) ads.AddComponent(type);
		if (name == "Garage") {
			var garage = new GameObject("Garage");
			var select = garage.AddComponent<CarSelectSystem>();
			garage.AddComponent<MenuScript>().garageOn = true;
			var controller = garage.AddComponent<PlayerPrefsController>();
			select.cars = new GameObject[13];
			controller.neededMoney = new int[13];
			controller.neededKm = new int[13];
			// Car i costs 500 × i money and needs 100 × i km: car 3 needs 1500 and 300, car 11
			// needs 5500 and 1100, and car 0 needs nothing.
			for (int i = 0; i < 13; i++) {
				var info = (select.cars[i] = new GameObject("Car" + i)).AddComponent<CarInfo>();
				info.neededPackageType = "Gold";
				controller.neededMoney[i] = 500 * i;
				controller.neededKm[i] = 100 * i;
			}
			// Car 11 alone can also be bought with 5 packages of the Gold type that every car
			// carries.
			var packageCar = select.cars[11].GetComponent<CarInfo>();
			packageCar.canBeBoughtWithPackage = true;
			packageCar.packageQuantity = 5;
			// Runs after the arrays are set and fills only still-null fields; the two objects
			// hidden next exist only once it has made them.
			Wire(controller);
			controller.insufficientMoneyText.SetActive(false);
			controller.customizeMenu.SetActive(false);
		} else {
			var car = new GameObject("PlayerCar");
			car.tag = "Player";
			car.AddComponent<CarDrifting>();
			var music = new GameObject("Music");
			music.tag = "Music";
			var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
			pause.music = music.AddComponent<AudioSource>();
			pause.music.Play();
			Wire(pause);
			pause.loadingScreen.SetActive(false);
			// Distinct starting positions let a test see the gear move onto the handbrake's place.
			pause.gear.transform.position = new Vector3(300, 80, 0);
			pause.handbrake.transform.position = new Vector3(200, 80, 0);
			// Blank placeholders, named for what they show.
			pause.controlSprites = new[] { "tiltOff", "tiltOn", "wheelOff", "wheelOn", "buttonsOff", "buttonsOn" }.Select(s => new Sprite { name = s }).ToArray();
			Wire(new GameObject("counterInGame").AddComponent<counterInGame>());
		}
	}

	// Gives each unset public field of an engine type an object of its own, named after the field.
	static void Wire(Component script) {
		foreach (var field in script.GetType().GetFields()) {
			var type = field.FieldType;
			// Skips fields already set, such as the inherited gameObject, and any type that is
			// neither GameObject nor a UnityEngine component, such as arrays, sprites or the
			// game's own scripts.
			if (field.GetValue(script) != null || !(type == typeof(GameObject) || (type.Namespace ?? "").StartsWith("UnityEngine") && type.IsSubclassOf(typeof(Component)))) continue;
			var o = new GameObject(field.Name);
			// A Button gets an Image first, so its image property, which looks on the same object,
			// finds one.
			if (type == typeof(Button)) o.AddComponent<Image>();
			field.SetValue(script, type == typeof(GameObject) ? o : (object)o.AddComponent(type));
		}
	}
}
