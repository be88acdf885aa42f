// The host: plays the engine's part for the game's scripts. It registers the build's scenes,
// builds each scene's objects in code as a scene file would wire them (blank placeholders for art
// and sound), loads scene 0 and takes typed commands from standard input, one frame after each.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns each typed command into one change to the scene followed by one engine frame, so a key, a
/// contact or a slider value is seen by the scripts' Update in that same frame. Main and the tests
/// share one path: Start resets the engine and registers the scenes in build order (Title 0, Level1
/// to Level10 as 1 to 10, LevelSelection 11), and Command parses a line and ends with Engine.Frame.
/// Commands reach objects through Find and Path, so the names the Build methods give are the names
/// commands must use. The Build methods only create and wire objects; their scripts wake and start
/// when Engine.LoadScene calls Wake.
/// </summary>
public static class Host {
	/// <summary>
	/// Maps a contact command's first word to the message both named objects receive; Contact picks
	/// the argument by whether the name contains Trigger.
	/// </summary>
	static readonly Dictionary<string, string> contacts = new Dictionary<string, string> {
		{ "enter", "OnTriggerEnter" }, { "exit", "OnTriggerExit" }, { "hit", "OnCollisionEnter" }, { "leave", "OnCollisionExit" }
	};

	public static void Main () {
		Start ();
		string line;
		// Ends at end of input or once Application.Quit has set Engine.quit, which is checked
		// before the next line is read.
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			// Errors from parsing a command or from Find are printed here and the loop goes on; an
			// exception inside a script is caught and printed by Engine.Send instead.
			try {
				Command (line);
			} catch (Exception e) {
				Console.WriteLine (e.Message);
			}
		}
	}
	public static void Start () {
		// Reset comes first, so the scene list restarts at index 0 and the objects and saved prefs
		// of an earlier Start are gone.
		Engine.Reset ();
		Engine.AddScene ("Title", BuildTitle);
		// Level1 to Level10 take build indexes 1 to 10 and share one builder, which puts
		// LevelSelection at 11.
		for (int i = 1; i <= 10; i++)
			Engine.AddScene ("Level" + i, BuildLevel);
		Engine.AddScene ("LevelSelection", BuildLevelSelection);
		Engine.LoadScene (0);
	}
	public static void Command (string line) {
		var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Stays empty unless the command is key, so every other command's frame sees no key down.
		var keys = new KeyCode [0];
		// A blank line returns before the frame, so it advances no time.
		if (w.Length == 0)
			return;
		if (w [0] == "key") {
			// A name outside the KeyCode enum throws; a parsed key is down only in the frame at
			// the end of this method.
			keys = new [] { Enum.Parse<KeyCode> (w [1]) };
		} else if (w [0] == "wait") {
			// Runs one frame fewer than the wait needs, because the closing frame below completes
			// the count: wait 3 at 0.1 second a frame gives round(30) = 30, so 29 frames here and
			// one below; wait 0.1 gives 1, so no frames here.
			for (int i = 1; i < Math.Round (float.Parse (w [1]) / Time.deltaTime); i++)
				Engine.Frame ();
		} else if (contacts.TryGetValue (w [0], out var message)) {
			// Both names are looked up before either message goes out, so an unknown name sends
			// nothing.
			GameObject a = Find (w [1]), b = Find (w [2]);
			// Each side gets the message with the other as argument: enter Box1 Target sends
			// OnTriggerEnter to Box1 with Target's Collider and to Target with Box1's Collider.
			a.SendMessage (message, Contact (b, message));
			b.SendMessage (message, Contact (a, message));
		} else if (w [0] == "move") {
			Find (w [1]).transform.localPosition = new Vector3 (float.Parse (w [2]), float.Parse (w [3]), float.Parse (w [4]));
		} else if (w [0] == "slide") {
			Find (w [1]).GetComponent<Slider> ().value = float.Parse (w [2]);
		} else if (w [0] == "show") {
			// Without a name the whole scene is listed; show also ends in a frame, so each listing
			// advances the clock by one deltaTime.
			Show (w.Length > 1 ? Find (w [1]) : null);
		} else {
			// Any other first word names an object and the second a method on its scripts; a third
			// word goes along as a string argument.
			Find (w [0]).SendMessage (w [1], w.Length > 2 ? w [2] : null);
		}
		Engine.Frame (keys);
	}
	static object Contact (GameObject other, string message) {
		return message.Contains ("Trigger") ? other.GetComponent<Collider> () : new Collision { gameObject = other };
	}
	// A name, or a path such as Box2/icon, inactive objects included.
	static GameObject Find (string name) {
		// A leading slash on both sides makes only whole trailing segments match, so Box1 never
		// matches XBox1, and icon alone gives the earliest created icon, active or not.
		var found = Engine.objects.FirstOrDefault (o => ("/" + Path (o)).EndsWith ("/" + name));
		return found ?? throw new ArgumentException ("No object " + name);
	}
	static string Path (GameObject o) {
		var parent = o.transform.parent;
		return (parent ? Path (parent.gameObject) + "/" : "") + o.name;
	}
	static void Show (GameObject o) {
		if (o) {
			var t = o.transform;
			var body = o.GetComponent<Rigidbody> ();
			// Position is the world position, rotation the local one; drag and isKinematic appear
			// only for objects with a Rigidbody.
			Console.WriteLine (Path (o) + ": active " + o.activeInHierarchy + ", parent " + (t.parent ? t.parent.gameObject.name : "none") + ", position " + t.position + ", rotation " + t.localRotation + (body ? ", drag " + body.drag + ", isKinematic " + body.isKinematic : ""));
			return;
		}
		Console.WriteLine ("Scene " + Application.loadedLevelName + " (" + Application.loadedLevel + ")");
		foreach (var active in Engine.objects.Where (a => a.activeInHierarchy)) {
			var text = active.GetComponent<Text> ();
			Console.WriteLine (Path (active) + (text ? " \"" + text.text + "\"" : ""));
		}
		// prefs is a sorted dictionary, so saved values are listed alphabetically by key.
		Console.WriteLine ("PlayerPrefs " + string.Join (", ", Engine.prefs.Select (p => p.Key + "=" + p.Value)));
	}

	static GameObject New (string name, GameObject parent = null, bool active = true, string tag = "Untagged") {
		var o = new GameObject (name) { tag = tag };
		if (parent)
			o.transform.parent = parent.transform;
		// An inactive object and all its children fall out of activeInHierarchy, so their scripts
		// do not wake until it is activated.
		o.SetActive (active);
		return o;
	}
	static Text Label (string name, GameObject parent) {
		return New (name, parent).AddComponent<Text> ();
	}
	static void BuildTitle () {
		New ("Ads").AddComponent<AdsManager> ();
		var music = New ("Music");
		music.AddComponent<AudioSource> ();
		music.AddComponent<BGMusic> ().stopped = New ("Stopped", music).AddComponent<Image> ();
		var menu = New ("TitleMenu");
		menu.AddComponent<AudioSource> ();
		var title = menu.AddComponent<TitleMenu> ();
		title.exitDialog = New ("ExitDialog", menu, false);
		title.loading = New ("Loading", menu, false);
	}
	static void BuildLevelSelection () {
		var root = New ("LevelSelection");
		root.AddComponent<AudioSource> ();
		var selection = root.AddComponent<LevelSelection> ();
		selection.levelContainer = New ("Levels", root);
		// Ten buttons, Level1 to Level10, under Levels, each with lock and Text children; array
		// index 0 holds Level1.
		selection.levels = Enumerable.Range (1, 10).Select (i => {
			var button = New ("Level" + i, selection.levelContainer);
			New ("lock", button);
			New ("Text", button);
			return button.AddComponent<Button> ();
		}).ToArray ();
		// Contract and LoadingImage are inactive roots, not children of LevelSelection, so they
		// list as Contract/... paths.
		selection.contract = New ("Contract", null, false);
		selection.objectiveText = Label ("Objective", selection.contract);
		selection.loadingImage = New ("LoadingImage", null, false);

		var garage = New ("Garage");
		garage.AddComponent<AudioSource> ();
		var balance = garage.AddComponent<VehicleSeletion> ();
		balance.loading = selection.loadingImage;
		balance.earningText = Label ("Earning", garage);
		var select = garage.AddComponent<VehicleSelect> ();
		var names = new [] { "Bulldozer", "Forklift", "Excavator" };
		// Prices follow the order of names: Bulldozer 0, Forklift 500, Excavator 1000.
		select.price = new [] { 0, 500, 1000 };
		select.vehicles = names.Select (n => New (n, garage)).ToArray ();
		var states = New ("States", garage);
		select.stateAnim = states.AddComponent<Animator> ();
		select.states = names.Select (n => New (n + "State", states)).ToArray ();
		select.priceTxt = Label ("Price", garage);
		select.lockImg = New ("Lock", garage);
		select.SelButton = New ("Select", garage);
		select.cashDialog = New ("Cash", garage);
		select.selectedText = New ("Selected", garage);
	}
	static void BuildLevel () {
		New ("TagManager").AddComponent<TagManager> ();
		var manager = New ("GameManager");
		manager.AddComponent<AudioSource> ();
		var game = manager.AddComponent<GameManager> ();
		game.maxtime = 120;
		game.coinText = Label ("Coins", manager);
		game.totalEarningText = Label ("TotalEarning", manager);
		game.earningText = Label ("Earning", manager);
		game.timeBonusText = Label ("TimeBonus", manager);
		game.targetText = Label ("Complete", manager);
		game.objectiveText = Label ("Objective", manager);
		game.timeText = Label ("Time", manager);
		game.failedDialog = New ("Failed", manager);
		game.pauseDialog = New ("Pause", manager);
		game.passedDialog = New ("Passed", manager);
		game.exitDialog = New ("Exit", manager, false);
		game.loading = New ("Loading", manager, false);
		game.menuBgi = New ("MenuBg", manager, false);

		New ("Player", null, true, "Player");
		New ("Camera", null, true, "MainCamera").transform.localPosition = new Vector3 (0, 0, -10);
		var cameraSwitch = New ("CameraSwitch");
		cameraSwitch.AddComponent<Animator> ();
		var steer = New ("Steer", cameraSwitch).AddComponent<Slider> ();
		steer.value = 1;
		cameraSwitch.AddComponent<SwitchCamera> ().sl = steer;

		var loader = New ("Bulldozer", null, true, "Loader");
		loader.AddComponent<Animator> ();
		loader.AddComponent<Rigidbody> ();
		var loaderCanvas = New ("LoaderCanvas");
		loaderCanvas.AddComponent<AudioSource> ();
		loaderCanvas.AddComponent<BulldozerCanvas> ().buttons = New ("LoaderButtons", loaderCanvas);

		var forkLift = New ("ForkLift", null, true, "Forklift");
		forkLift.AddComponent<Animator> ();
		forkLift.AddComponent<Collider> ();
		var fork = New ("Fork", forkLift);
		fork.AddComponent<Fork> ();
		fork.AddComponent<Collider> ();
		var forkCanvas = New ("ForkCanvas");
		forkCanvas.AddComponent<AudioSource> ();
		forkCanvas.AddComponent<ForkLift> ().buttons = New ("ForkButtons", forkCanvas);

		var targets = New ("Targets", null, true, "TargetObjectContainer");
		// Two boxes at local x 5 and 10 under Targets at the origin, so their world positions are
		// the same.
		for (int i = 1; i <= 2; i++) {
			var box = New ("Box" + i, targets, true, "Liftable");
			box.AddComponent<Rigidbody> ();
			box.AddComponent<Collider> ();
			New ("icon", box).AddComponent<ObjectIcon> ();
			box.transform.localPosition = new Vector3 (5 * i, 0, 0);
		}
		// Target and Pickup get a Collider so that a trigger command naming them hands the other
		// object a non-null collider.
		New ("Target").AddComponent<Target> ().gameObject.AddComponent<Collider> ();
		New ("Pickup").AddComponent<Pickme> ().gameObject.AddComponent<Collider> ();

		var path = New ("Path");
		New ("Point1", path).transform.localPosition = new Vector3 (0, 0, 10);
		New ("Point2", path).transform.localPosition = new Vector3 (10, 0, 10);
		New ("Point3", path).transform.localPosition = new Vector3 (10, 0, 0);
		var ped = New ("Ped", null, true, "Ped");
		ped.AddComponent<NavMeshAgent> ();
		ped.AddComponent<Rigidbody> ();
		ped.AddComponent<Collider> ();
		ped.AddComponent<Wandering> ().path = path.transform;

		var car = New ("Car", null, true, "Car");
		car.AddComponent<Collider> ();
		var npc = car.AddComponent<NPCar> ();
		npc.speed = 100;
		npc.wheel1 = New ("Wheel1", car).transform;
		npc.wheel2 = New ("Wheel2", car).transform;
		npc.wheel3 = New ("Wheel3", car).transform;
		npc.wheel4 = New ("Wheel4", car).transform;

		New ("Reset").AddComponent<RCCResetScene> ();
		New ("ScreenCap").AddComponent<ScreenCap> ();
	}
}
