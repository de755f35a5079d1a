// The console host: does the Unity player's part for the game's scripts. It builds the scenes from the
// scripts and the stand-in components (sprites and sounds are blank placeholders with names, prefabs
// are kept inactive), runs the frames at 1/60 s and takes the player's touches and clicks and the
// physics contacts as typed commands, one a line (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Start must run before Command: it fills the layer table and the scene builders and builds scene
/// 0, and every command acts on whatever scene is loaded then.
/// </summary>
public static class Host {

	static void Main ()
	{
		Start();
		string line;
		// Reading stops after a script calls Application.Quit, at the end of input, or on a line
		// that is quit apart from surrounding spaces. The flag is checked before each read, so a
		// Quit raised during a command ends the loop before the next line.
		while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
			Command(line);
	}

	public static void Start ()
	{
		// Linecast tests a box against mask bit 1 << layer, so with layer 8 a mask of 256 finds
		// the Ground, Wall and Ledge boxes that Level puts on this layer.
		LayerMask.layers["Ground"] = 8;
		Application.sceneBuilders[0] = Menu;
		Application.sceneBuilders[1] = LevelSelect;
		for (int level = 2; level <= 4; level++)
			Application.sceneBuilders[level] = Level;
		// Builds scene 0 at once rather than through a pending LoadLevel, so the menu objects
		// exist before the first command; their Start waits for the first frame.
		Application.LoadLevelNow(0);
	}

	public static void Command (string line)
	{
		// Empty entries are dropped, so runs of spaces collapse: "  click   Play " gives two
		// words, and the echo below shows the collapsed form.
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		Console.WriteLine("> " + string.Join(" ", word));
		string verb = word[0];
		// Find returns only objects active in the hierarchy, so prefabs and hidden children such
		// as Next cannot be named until something activates them; the second name is looked up
		// only for three-word commands.
		GameObject first = word.Length > 1 ? GameObject.Find(word[1]) : null;
		GameObject second = word.Length == 3 ? GameObject.Find(word[2]) : null;
		int count = 1;
		float x = 0, y = 0;
		// A command is known only with the word count its verb takes: "move teemo 3 1.5" gives x =
		// 3 and y = 1.5, while "move teemo 3" or a bare "click" is reported as unknown; frames and
		// show with one word are handled before this check.
		bool known = word.Length == 2 && (verb == "show" || verb == "click" || verb == "touch" || verb == "lift")
			|| word.Length == 3 && (verb == "hit" || verb == "part")
			|| word.Length == 4 && verb == "move" && float.TryParse(word[2], out x) && float.TryParse(word[3], out y);
		// A number that does not parse, as in "frames ten", fails here and is then reported as
		// unknown, since frames is not among the known verbs; "frames 0" runs nothing but still
		// prints.
		if (verb == "frames" && (word.Length == 1 || word.Length == 2 && int.TryParse(word[1], out count)))
		{
			for (int i = 0; i < count; i++)
				Application.RunFrame(1 / 60f);
			Console.WriteLine(count + " frame(s) run, scene " + Application.loadedLevel);
		}
		else if (verb == "show" && word.Length == 1)
			Console.WriteLine("Scene " + Application.loadedLevel + ": " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.name)));
		else if (!known)
			Console.WriteLine("Unknown command: " + line.Trim());
		else if (first == null || word.Length == 3 && second == null)
			Console.WriteLine("No active object named " + (first == null ? word[1] : word[2]));
		else if (verb == "show")
			Show(first);
		else if (verb == "click")
		{
			// A UI Button honours interactable and runs its onClick listeners; an object without
			// one gets the OnClick message on each of its scripts instead, which is how the menu's
			// Button scripts are clicked.
			UnityEngine.UI.Button button = first.GetComponent<UnityEngine.UI.Button>();
			if (button == null) first.SendMessage("OnClick");
			else if (button.interactable) button.onClick.Invoke();
			else Console.WriteLine(first.name + " is not interactable");
		}
		else if (verb == "touch")
		{
			// A new touch takes the lowest finger index with nothing under it: with fingers 0 and
			// 1 down it gets 2, and after 0 is lifted the next touch reuses 0. A finger whose
			// object was destroyed compares equal to null, so its index is reused too.
			int finger = 0;
			while (EasyTouch.GetCurrentPickedObject(finger) != null) finger++;
			EasyTouch.FingerDown(finger, first);
		}
		else if (verb == "lift")
		{
			int finger = 0;
			while (finger < 10 && EasyTouch.GetCurrentPickedObject(finger) != first) finger++;
			if (finger < 10) EasyTouch.FingerUp(finger);
			else Console.WriteLine("No finger is on " + first.name);
		}
		else if (verb == "move")
			first.transform.position = new Vector3(x, y, first.transform.position.z);
		else
		{
			// GetComponent takes the first Collider2D, so an object with more than one is checked
			// and reported by its first.
			Collider2D a = first.GetComponent<Collider2D>(), b = second.GetComponent<Collider2D>();
			string message = verb == "hit" ? "OnTriggerEnter2D" : "OnTriggerExit2D";
			if (a == null || b == null || !a.enabled || !b.enabled)
				Console.WriteLine("No contact: " + (a == null || !a.enabled ? first.name : second.name) + " has no enabled collider");
			else
			{
				// Each side receives the other's collider: "hit teemo Coin2" gives teemo Coin2's
				// box and then Coin2 teemo's box.
				first.SendMessage(message, b);
				second.SendMessage(message, a);
			}
		}
	}

	/// <summary>
	/// Prints world position and local scale, then one line per component listing every field its
	/// type declares below Component, public, private and static alike.
	/// </summary>
	static void Show (GameObject go)
	{
		Console.WriteLine(go.name + ": active " + go.activeSelf + ", position " + go.transform.position + ", scale " + go.transform.localScale);
		foreach (Component component in go.GetComponents<Component>())
		{
			List<string> fields = new List<string>();
			// The walk stops at Component, so the fields of Object and Component are left out,
			// while Behaviour's enabled flag is listed.
			for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
					fields.Add(field.Name + " " + Format(field.GetValue(field.IsStatic ? null : component)));
			Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields));
		}
	}

	static string Format (object value)
	{
		// Scene objects and assets print by name; an unnamed one, such as a renderer's Material,
		// falls back to ToString and shows as "offset (0.00, 0.00)".
		if (value is UnityEngine.Object named) return named.name ?? named.ToString();
		// Collections other than strings print element by element through Format, so a Creep's
		// runSprite shows as [CreepRun1, CreepRun2].
		if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : value.ToString();
	}

	/// <summary>
	/// While the object is active in the hierarchy, each component gets Awake and OnEnable as it is
	/// added, in the listed order, so a script listed last can reach the others from Awake. With a
	/// parent, x and y are local to it; a null tag keeps Untagged.
	/// </summary>
	static GameObject Make (Transform parent, string name, string tag, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.tag = tag ?? go.tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		foreach (Type component in components)
			go.AddComponent(component);
		return go;
	}

	static GameObject Prefab (GameObject go)
	{
		// The scripts have already had Awake and OnEnable from Make; deactivating sends OnDisable
		// and keeps the object out of Find and the frame loop, while Instantiate copies it and
		// activates the copy.
		go.SetActive(false);
		return go;
	}

	// Probe children in the script's Transform fields of the same names.
	static void Probes (Component script, params (string name, float x, float y)[] probes)
	{
		// GetField sees public fields only, so each name must be a public field of the script's
		// type, or the call throws; positions are local, so groundLeft sits 0.2 left of and 0.6
		// below teemo.
		foreach (var probe in probes)
			script.GetType().GetField(probe.name).SetValue(script, Make(script.transform, probe.name, null, probe.x, probe.y).transform);
	}

	static void Menu ()
	{
		// Button here is the game's script, not the UI Button, so "click Play" reaches it through
		// the OnClick message.
		Make(null, "Play", null, 0, 1, typeof(Button)).GetComponent<Button>().state = Button.State.Play;
		Make(null, "Quit", null, 0, -1, typeof(Button)).GetComponent<Button>().state = Button.State.Quit;
	}

	static void LevelSelect ()
	{
		Make(null, "Back", null, -3, 2, typeof(Button)).GetComponent<Button>().state = Button.State.Back;
		for (int id = 1; id <= 3; id++)
		{
			SelectLevel level = Make(null, "Level" + id, null, id * 2, 0, typeof(SelectLevel)).GetComponent<SelectLevel>();
			level.id = id;
			level.lockObj = Make(level.transform, "Lock" + id, null, 0, 0);
			Make(level.lockObj.transform, "LockIcon" + id, null, 0, 0);
			SettingLevel setting = Make(null, "Setting" + id, null, id * 2, -2, typeof(UnityEngine.UI.Button), typeof(SettingLevel)).GetComponent<SettingLevel>();
			setting.id = id;
			// Only Setting1 starts interactable; "click Setting2" prints that it is not
			// interactable unless a script changes the flag.
			setting.GetComponent<UnityEngine.UI.Button>().interactable = id == 1;
			Make(setting.transform, "SettingText" + id, null, 0, 0, typeof(UnityEngine.UI.Text));
		}
	}

	// One layout serves the three levels.
	static void Level ()
	{
		// Each box is centred on its position: Ground at (10, -1), 40 by 1, spans x -10 to 30 and
		// y -1.5 to -0.5, so a Linecast from teemo's botLeft (-0.2, -0.4) to groundLeft (-0.2,
		// -0.6) enters it at the fraction 0.5.
		foreach (var (name, x, y, width, height) in new[] { ("Ground", 10f, -1f, 40f, 1f), ("Wall", 8f, 0.5f, 1f, 2f), ("Ledge", 16f, 2f, 4f, 1f) })
		{
			GameObject box = Make(null, name, null, x, y, typeof(BoxCollider2D));
			box.layer = LayerMask.NameToLayer("Ground");
			box.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
		}

		GameObject hero = Make(null, "teemo", "Player", 0, 0, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource), typeof(BoxCollider2D), typeof(PlayerController));
		PlayerController player = hero.GetComponent<PlayerController>();
		// Fields set after Make come after the script's Awake and OnEnable but before its Start,
		// which the first RunFrame sends.
		player.statePlayer = PlayerController.StatePlayer.SmallPlayer;
		Probes(player, ("botLeft", -0.2f, -0.4f), ("groundLeft", -0.2f, -0.6f), ("botRight", 0.2f, -0.4f), ("groundRight", 0.2f, -0.6f), ("right", 0.3f, 0f), ("rightEnd", 0.6f, 0f), ("posShot", 0.4f, 0f));
		// Foot and Body are child colliders that follow teemo's position and scale; hit and part
		// can name them apart from teemo.
		Make(hero.transform, "Foot", "Foot", 0, -0.5f, typeof(BoxCollider2D));
		Make(hero.transform, "Body", "Body", 0, 0, typeof(BoxCollider2D));
		player.effect = Make(hero.transform, "effect", null, 0, 0);
		player.effect.SetActive(false);
		// Copies made by Instantiate are named Bullet(Clone) and keep the Bullet tag.
		player.bullet = Prefab(Make(null, "Bullet", "Bullet", 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D)));
		player.Skills = new[] { 1, 2 }.Select(i => Prefab(Make(null, "Skill" + i, null, 0, 0, typeof(ParticleScript)))).ToArray();
		// Every public AudioClip field gets a clip named after that field, so a clip played
		// through an AudioSource logs as "Sound: " followed by the field's name.
		foreach (FieldInfo clip in typeof(PlayerController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			clip.SetValue(player, new AudioClip { name = clip.Name });
		player.complete = Make(null, "complete", null, 0, 2);
		Make(player.complete.transform, "LevelComplete", null, 0, 1);
		// One ButtonInGame per State value, named after it; only Next goes under complete, the
		// rest sit at the root at (0, 3).
		foreach (ButtonInGame.State state in Enum.GetValues<ButtonInGame.State>())
			Make(state == ButtonInGame.State.Next ? player.complete.transform : null, state.ToString(), null, 0, 3, typeof(ButtonInGame)).GetComponent<ButtonInGame>().state = state;
		// Hides LevelComplete and Next; complete itself stays active, so Find reaches it but not
		// them.
		foreach (Transform child in player.complete.transform)
			child.gameObject.SetActive(false);

		// Its Update raises On_TouchDown once a frame for each finger that is down.
		Make(null, "EasyTouch", null, 0, 0, typeof(EasyTouch));
		foreach (string name in new[] { "ButtonRight", "ButtonLeft", "ButtonJump", "ButtonShot" })
			Make(null, name, null, 0, -3);
		UnityEngine.UI.Button ulti = Make(null, "BtUlti", "BtUlti", 0, -3, typeof(UnityEngine.UI.Button)).GetComponent<UnityEngine.UI.Button>();
		foreach (LabelScript.State state in Enum.GetValues<LabelScript.State>())
			Make(null, state + "Label", null, 0, 4, typeof(UILabel), typeof(LabelScript)).GetComponent<LabelScript>().state = state;
		Make(null, "Background", null, 0, 0, typeof(SpriteRenderer), typeof(LayerScript));

		GameObject particle = Prefab(Make(null, "coinParticle", null, 0, 0, typeof(ParticleScript)));
		// Names come from the float, so the coins are Coin2, Coin3 and Coin12, all sharing one
		// particle prefab.
		foreach (float x in new[] { 2f, 3f, 12f })
			Make(null, "Coin" + x, null, x, 0, typeof(Animator), typeof(BoxCollider2D), typeof(CoinAnimate)).GetComponent<CoinAnimate>().coinParticle = particle;
		Make(null, "BrickCoin", null, 5, 1, typeof(CoinScript)).GetComponent<CoinScript>().coinParticle = particle;
		Make(null, "MushRoom", "MushRoom", 4, 0, typeof(BoxCollider2D), typeof(MushRoomScript));

		Transform shell = Prefab(Make(null, "Shell", null, 0, 0, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(ShellScript))).transform;
		GameObject bossBullet = Prefab(Make(null, "BossBullet", "BossBullet", 0, 0, typeof(Rigidbody2D), typeof(CircleCollider2D)));
		foreach (var (name, kind, activity, x, y) in new[] {
			("Turtle", Enemy.NameState.Turtle, Enemy.ActivityState.Around, 15f, 3f),
			("Creep", Enemy.NameState.Creep, Enemy.ActivityState.Walk, 11f, 0f),
			("FlyTurtle", Enemy.NameState.Turtle, Enemy.ActivityState.Fly, 20f, 0f),
			("Nhim", Enemy.NameState.Nhim, Enemy.ActivityState.Walk, 23f, 0f),
			("ChuonChuon", Enemy.NameState.ChuonChuon, Enemy.ActivityState.Walk, 25f, 2f),
			("BigBoss", Enemy.NameState.BigBoss, Enemy.ActivityState.Stay, 27f, 0f) })
		{
			// Creep and BigBoss get a CircleCollider2D and the rest a BoxCollider2D; whichever is
			// added is the one hit and part pass on.
			bool round = kind == Enemy.NameState.Creep || kind == Enemy.NameState.BigBoss;
			Enemy enemy = Make(null, name, "Enemy", x, y, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(BoxCollider), typeof(CharacterController),
				round ? typeof(CircleCollider2D) : typeof(BoxCollider2D), typeof(Enemy)).GetComponent<Enemy>();
			enemy.nameState = kind;
			enemy.activityState = activity;
			enemy.shell = shell;
			enemy.BossBullet = bossBullet;
			enemy.Turtle = new Sprite { name = "Turtle" };
			enemy.runSprite = new[] { new Sprite { name = name + "Run1" }, new Sprite { name = name + "Run2" } };
			enemy.dieSprite = new Sprite { name = name + "Die" };
			Probes(enemy, ("botLeft", -0.3f, -0.4f), ("groundLeft", -0.3f, -0.6f), ("botRight", 0.3f, -0.4f), ("groundRight", 0.3f, -0.6f), ("left", -0.6f, -0.4f));
			// Only BigBoss gets the PoitFire child, one unit left of and half a unit above it.
			if (kind == Enemy.NameState.BigBoss) Make(enemy.transform, "PoitFire", null, -1, 0.5f, typeof(PoitFire));
			// The scene's persistent listener: the ulti button calls OnSkill of each enemy still there.
			ulti.onClick.AddListener(() => { if (enemy != null) enemy.OnSkill(); });
		}

		Flower flower = Make(null, "Flower", null, 6, 0, typeof(SpriteRenderer), typeof(Flower)).GetComponent<Flower>();
		flower.flower = new Sprite { name = "flower" };
		flower.powerFlower = new Sprite { name = "powerFlower" };
		flower.laser = Make(flower.transform, "Laser", "Laser", 0, 1, typeof(BoxCollider2D));
		flower.laser.SetActive(false);
		ManagerFish fish = Make(null, "ManagerFish", null, 13, -4, typeof(ManagerFish)).GetComponent<ManagerFish>();
		fish.fish = new[] { 1, 2 }.Select(i => Make(null, "Fish" + i, "Enemy", 13, -4, typeof(Rigidbody2D), typeof(BoxCollider2D))).ToList();
		Make(null, "BouncePad", null, 9.5f, 0, typeof(BoxCollider2D), typeof(NewBehaviourScript));
		Make(null, "Bomp", "Bomp", 18, 0, typeof(BoxCollider2D));
		Make(null, "Brick", "Brick", 11, 2, typeof(BoxCollider2D));
		Make(null, "Home", "Home", 29, 0, typeof(BoxCollider2D));
		Make(null, "ColliderLeft", "ColliderLeft", -4, 0, typeof(BoxCollider2D));
		Make(null, "ColliderRight", "ColliderRight", 4, 0, typeof(BoxCollider2D));
	}
}
