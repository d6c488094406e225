// The start: a console host that plays Unity's part for the game's scripts. It holds the scene
// table in build order, builds each scene from the scripts of src/ with their fields wired, calls
// Awake, Start and Update, and reads the commands load, tap, enter, wait and show from standard
// input, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	/// <summary>
	/// Game time per Update frame, in seconds: wait 2 runs 20 frames, and Time.deltaTime is this
	/// value times Time.timeScale.
	/// </summary>
	const float FrameStep = 0.1f;

	/// <summary>The scene table in build order; the scripts load scenes by these names and indices.</summary>
	public static readonly (string name, Action build)[] Scenes = new (string, Action)[]
	{
		("MainMenu", () => { }),
		("level_Loading", LevelSelect),
		("Car_Selection", CarSelection),
		("LoadingScene", () => Obj("LoadingScreen").AddComponent<LoadingScreen>()),
	}.Concat(Enumerable.Range(1, 10).Select(n => ("Level" + n, (Action)(() => Level(n == 1))))).ToArray();

	public static void Main()
	{
		// Build index 0 is MainMenu, whose builder makes no objects, so commands start from an
		// empty scene; reading stops when standard input ends.
		Load("0");
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>Carries out one command, then each load the game asked for.</summary>
	public static void Run(string line)
	{
		// At most two parts, the command word and the rest, so a name after it stays whole; a
		// blank line leaves no words, so FirstOrDefault gives null.
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string argument = words.Length > 1 ? words[1].Trim() : "";
		switch (words.FirstOrDefault())
		{
			case null: break;
			case "load": Load(argument); break;
			case "tap": Tap(argument); break;
			case "enter": Enter(argument); break;
			case "wait": Wait(argument); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + line.Trim()); break;
		}
		// Loads the scripts asked for are done only here, after the command finishes, so every
		// method a tap reaches still runs against the old scene.
		FollowLoads();
	}

	static void FollowLoads()
	{
		// Loops because a new scene's Start can ask for another load: LoadingScene with
		// loadingVariable 0 asks for the chosen level, so one command prints both scene lines.
		while (Application.requestedScene != null)
		{
			string scene = Application.requestedScene;
			// Cleared before Load, so a request made during that load's Awake or Start is seen on
			// the next pass.
			Application.requestedScene = null;
			Load(scene);
		}
	}

	static void Load(string scene)
	{
		// A number is a build index, anything else a name; FindIndex gives -1 for an unknown name.
		// Level2 is index 5, after the four menu scenes and Level1 at 4.
		int index = int.TryParse(scene, out int number) ? number : Array.FindIndex(Scenes, s => s.name == scene);
		if (index < 0 || index >= Scenes.Length)
		{
			Console.WriteLine("unknown scene: " + scene);
			return;
		}
		// Only the objects go; PlayerPrefs, Time.timeScale and the scripts' statics live on across
		// loads.
		GameObject.scene.Clear();
		// Set before building and starting, so Start methods reading Application.loadedLevel see
		// the new index.
		Application.loadedLevel = index;
		Scenes[index].build();
		Console.WriteLine($"scene: {Scenes[index].name} ({index})");
		// Every active object gets Awake before any gets Start; objects off at this point get
		// neither, now or later.
		Send("Awake");
		Send("Start");
	}

	/// <summary>Sends a message to each active object of the scene, in the order they were made.</summary>
	static void Send(string message)
	{
		// Iterates a copy because a handler may create objects, which grows the live list;
		// activeSelf is read per object, so one turned off earlier in the pass is skipped.
		foreach (GameObject go in GameObject.scene.ToArray())
			if (go.activeSelf)
				go.SendMessage(message);
	}

	static void Tap(string button)
	{
		// Every MonoBehaviour in the scene, on an active object or not, with a public
		// parameterless method of that name is collected before any call and then invoked.
		var targets = GameObject.scene.SelectMany(go => go.components).OfType<MonoBehaviour>()
			.Select(behaviour => (behaviour, method: behaviour.GetType().GetMethod(button, Type.EmptyTypes)))
			.Where(target => target.method != null).ToList();
		if (targets.Count == 0)
			Console.WriteLine("no such button here: " + button);
		foreach ((MonoBehaviour behaviour, MethodInfo method) in targets)
			method.Invoke(behaviour, null);
	}

	/// <summary>The active Player car drives into the named object's trigger.</summary>
	static void Enter(string name)
	{
		GameObject target = GameObject.scene.Find(go => go.name == name);
		// Only an active object counts, so in a level this is the car the handler's Start left on.
		GameObject car = GameObject.FindGameObjectWithTag("Player");
		if (target == null || car == null)
			Console.WriteLine("nothing to enter here: " + name);
		else
			target.SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
	}

	static void Wait(string seconds)
	{
		// Invariant culture, so 0.1 parses the same whatever the machine's decimal separator.
		if (!float.TryParse(seconds, NumberStyles.Float, CultureInfo.InvariantCulture, out float time))
		{
			Console.WriteLine("not a number of seconds: " + seconds);
			return;
		}
		Time.frameStep = FrameStep;
		// Frame count is time / 0.1 rounded: wait 1 gives 10 frames, wait 0 none; while timeScale
		// is 0 each frame has zero deltaTime.
		for (int frame = 0; frame < Math.Round(time / FrameStep); frame++)
		{
			Send("Update");
			// A load asked for during a frame happens before the next frame, so the remaining
			// frames update the new scene.
			FollowLoads();
		}
	}

	static void Show()
	{
		foreach (GameObject go in GameObject.scene)
			Console.WriteLine($"{go.name} [{(go.activeSelf ? "on" : "off")}] {string.Join(", ", go.components.Select(Describe).Where(text => text != null))}".TrimEnd());
		Console.WriteLine("PlayerPrefs: " + string.Join(" ", PlayerPrefs.saved.Select(pair => pair.Key + "=" + pair.Value)));
	}

	/// <summary>
	/// Arms are tried in order; anything unmatched shows its type name, and a camera with no car
	/// shows an empty name.
	/// </summary>
	static string Describe(Component component) => component switch
	{
		Transform transform => transform.position == default ? null : "position " + transform.position,
		Text text => $"text \"{text.text}\"",
		Image image => $"image fill {image.fillAmount}, enabled {image.enabled}",
		RCCCarControllerV2 car => $"steering wheel {car.steeringWheelControl}, tilt {car.useAccelerometerForSteer}",
		RCCCarCamera camera => $"camera {camera.distance}/{camera.height}/{camera.heightOffset} on {camera.playerCar?.gameObject.name}",
		_ => component.GetType().Name,
	};

	/// <summary>
	/// The GameObject constructor appends to the scene, so the order of Obj calls is the order of
	/// Awake, Start and Update.
	/// </summary>
	static GameObject Obj(string name, bool active = true, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.SetActive(active);
		return go;
	}

	static Text Label(string name) => Obj(name).AddComponent<Text>();

	static Image Picture(string name) => Obj(name).AddComponent<Image>();

	static void LevelSelect()
	{
		Level_LoadingHandler handler = Obj("LevelSelect").AddComponent<Level_LoadingHandler>();
		// Range(2, 9) yields 2 to 10, giving Lock2 to Lock10; level 1 has no lock.
		handler.locker = Enumerable.Range(2, 9).Select(n => Picture("Lock" + n)).ToArray();
		handler._NotificationPanel = Obj("NotificationPanel", false);
		handler.reward = Label("Reward");
	}

	static void CarSelection()
	{
		Car_SelectionHandler handler = Obj("CarSelection").AddComponent<Car_SelectionHandler>();
		handler.cars = Enumerable.Range(0, 4).Select(n => Obj("Car" + n, n == 0)).ToArray();
		handler.car_Features = Enumerable.Range(0, 4).Select(n => Obj("Features" + n, n == 0)).ToArray();
		handler.carLock = Obj("CarLock", false);
		handler.Insufficient_coins = Obj("InsufficientCoins", false);
		handler.Earnings = Label("Earnings");
		handler.YourEarnings = Label("YourEarnings");
		handler.RequiredFunds = Label("RequiredFunds");
		// Price by car index; with 700 coins the 3000 car is 2300 short.
		handler.carPrices = new[] { 0, 500, 1500, 3000 };
	}

	/// <summary>
	/// Level1 has Level1handler, the later levels LevelHandler. The handler is made first, so its
	/// Start turns the chosen car on before the other scripts look for Player.
	/// </summary>
	static void Level(bool first)
	{
		// The object is made first but gets its script last, so it leads message order while its
		// fields can point at objects built below.
		GameObject handler = Obj(first ? "Level1handler" : "LevelHandler");
		GameObject[] cars = Enumerable.Range(0, 4).Select(n => Obj("Car" + n, tag: "Player")).ToArray();
		foreach (GameObject car in cars)
		{
			car.AddComponent<Collider>();
			car.AddComponent<RCCCarControllerV2>();
		}
		GameObject camera = Obj("RccCamera");
		RCCCarCamera view = camera.AddComponent<RCCCarCamera>();
		view.distance = 3f;
		view.height = 1f;
		view.rotationDamping = 3f;
		GameObject canvas = Obj("RccCanvas");
		RCCMobileButtons buttons = canvas.AddComponent<RCCMobileButtons>();
		buttons.leftButton = Obj("LeftButton");
		buttons.rightButton = Obj("RightButton");
		buttons.brakeButton = Obj("BrakeButton");
		GameObject pause = Obj("PauseCanvas", false), winning = Obj("WinningCanvas", false), losing = Obj("LosingCanvas", false);
		GameObject setting = Obj("SettingCanvas", false), web = Obj("webParent", false);

		FallDetect fall = Obj("FallZone").AddComponent<FallDetect>();
		fall.loosePanel = losing;
		fall.crashes = Label("FallsLeft");
		FinshingLine finish = Obj("FinishLine", tag: "FinishingLine").AddComponent<FinshingLine>();
		finish.winPanel = winning;
		finish.timer = Label("Time");
		finish.crash = Label("Crashes");
		finish.reward = Label("Reward");
		finish.timer_yellowbar = Picture("TimeBar");
		finish.crash_yellowbar = Picture("CrashBar");
		finish.reward_yellowbar = Picture("RewardBar");
		// At speed 10 with 0.1 s frames the opponent covers 1 unit per frame once moving.
		Drive opponent = Obj("Opponent", tag: "OpponentCar").AddComponent<Drive>();
		opponent.movementSpeed = 10f;
		Obj("Trigger").AddComponent<onTriger>().drives = new[] { opponent };
		Obj("Obstacle").AddComponent<CollisionDetected>();

		// dynamic because the two handler types differ; the fields below bind by name at run time.
		// The cast gives the conditional a common type.
		dynamic level = first ? handler.AddComponent<Level1handler>() : (Component)handler.AddComponent<LevelHandler>();
		level._PauseCanvas = pause;
		level._WinningCanvas = winning;
		level.cars = cars;
		level.RccCamera = camera;
		level.RccCanvas = canvas;
		// Level1handler takes the settings canvas; LevelHandler takes the losing canvas and
		// webParent instead.
		if (first)
		{
			level.settingCanvas = setting;
		}
		else
		{
			level.losingCanvas = losing;
			level.webParent = web;
		}
	}
}
