/*
 * Builds each game scene in code and carries out the text commands that drive it. build picks a
 * builder from the level index: 0 gives the menu, 3 the missions, and every other index a shooting
 * range. The builders only create objects and set fields; no Start or Update runs until
 * Engine.Frame, which the key and wait commands drive. command looks controls up by name among
 * those currently shown, so a name used on several panels resolves to the visible one. shoot and
 * hit stand in for the player's firing by raising the game's static counters and by creating or
 * destroying objects directly.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: builds each scene in code from the game's classes, as the engine would load it,
/// and passes a player's clicks, keys and shots on. The tests build the same scenes.
/// </summary>
public static class host
{
	public static void build(int level)
	{
		// Any index other than 0 or 3 falls through to range, so LoadLevel(5) builds a range with
		// the scene-2 analytics component.
		if (level == 0)
			menu();
		else if (level == 3)
			missions();
		else
			range(level);
	}

	static GameObject make(string name, GameObject parent = null, string tag = "Untagged")
	{
		// Every object is registered in the scene as soon as it is constructed, so even objects
		// that are never parented stay findable.
		var go = new GameObject(name) { tag = tag };
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static T add<T>(string name, GameObject parent = null, string tag = "Untagged") where T : Component, new()
	{
		return make(name, parent, tag).AddComponent<T>();
	}

	static dfPanel hidden(string name, GameObject parent, string tag = "Untagged")
	{
		// Panels built hidden are still active objects; only IsVisible is off, which makes their
		// controls unshown and unclickable until a script shows the panel.
		var panel = add<dfPanel>(name, parent, tag);
		panel.IsVisible = false;
		return panel;
	}

	static void buttons(dfControl panel, params string[] names)
	{
		foreach (var name in names)
			add<dfButton>(name, panel.gameObject);
	}

	static GameObject at(string name, float x, float z, GameObject parent = null)
	{
		var go = make(name, parent);
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	static void menu()
	{
		make("GoogleAnalytics").AddComponent<GoogleAnalytics>();
		var sound = make("sound");
		sound.AddComponent<AudioSource>();
		var gui = make("gui");
		var main = gui.AddComponent<guimainmenu>();
		main.soundsource = sound;
		main.mainmenu = add<dfPanel>("mainmenu", gui);
		buttons(main.mainmenu, "startgamebutton", "showmissionselection", "option", "moregames");
		main.missionselection = hidden("missionselection", gui);
		var levels = main.missionselection.gameObject.AddComponent<buttonbehaviour>();
		// Creates five buttons named level1 to level5 under the mission-selection panel and gives
		// the array to buttonbehaviour in that order.
		levels.buttons = Enumerable.Range(1, 5).Select(i => add<dfButton>("level" + i, levels.gameObject)).ToArray();
		levels.buttons[0].BackgroundSprite = "1";
		// Only the first level button starts playable with sprite "1"; the other four start as
		// locked, non-interactive buttons.
		foreach (var locked in levels.buttons.Skip(1))
		{
			locked.BackgroundSprite = "lock";
			locked.IsInteractive = false;
		}
		buttons(main.missionselection, "buttonback");
		main.option = hidden("option", gui);
		buttons(main.option, "Back");
		add<dfProgressBar>("volume", main.option.gameObject).gameObject.AddComponent<ProgressBarEvents>();
		var exit = hidden("exit", gui);
		buttons(exit, "quityes", "quitno");
		var quit = exit.gameObject.AddComponent<guicontroller>();
		quit.quit = exit;
		quit.soundsource = sound;
		gui.AddComponent<MainMenuEscapeScript>().ExitPanel = exit;
	}

	static void range(int level)
	{
		var analytics = make("GoogleAnalytics");
		analytics.AddComponent<GoogleAnalytics>();
		// Only level 1 gets googleskeetshooting; every other range index gets googlescene2.
		if (level == 1)
			analytics.AddComponent<googleskeetshooting>();
		else
			analytics.AddComponent<googlescene2>();
		var sound = make("sound");
		sound.AddComponent<AudioSource>();
		var gui = make("gui");
		var control = gui.AddComponent<guicontroller>();
		control.soundsource = sound;
		control.main = add<dfPanel>("mainpanel", gui, "mainpanel");
		var main = control.main.gameObject;
		// Each of these controls is tagged with its own name, so the tag and the name can be used
		// interchangeably.
		add<dfLabel>("totaldiskhitted", main, "totaldiskhitted");
		add<dfPanel>("lookpad", main, "lookpad");
		add<dfButton>("zoom", main, "zoom");
		add<dfButton>("fire", main, "fire");
		buttons(control.main, "pause");
		control.pause = hidden("pausepanel", gui);
		buttons(control.pause, "resume", "Mainmenu");
		var done = hidden("levelcompletedpanel", gui, "levelcompletedpanel");
		add<dfLabel>("totalshoot", done.gameObject, "totalshoot");
		add<dfLabel>("l-sh", done.gameObject, "l-sh");
		buttons(done, "nextlevel", "rateus", "Mainmenu");
		var over = hidden("gameoverpanel", gui, "gameoverpanel");
		add<dfLabel>("ts", over.gameObject, "ts");
		add<dfLabel>("sh", over.gameObject, "sh");
		buttons(over, "restart", "Mainmenu");
		control.quit = hidden("quit", gui);
		buttons(control.quit, "quityes", "quitno");

		// The piece and disk objects are inactive templates. FindObjectsOfType skips them, so hit
		// never picks the template itself, and a copy must be activated before it counts.
		var piece = make("piece");
		piece.SetActive(false);
		piece.AddComponent<destroybrokenpics>();
		var prefab = make("disk");
		prefab.SetActive(false);
		var disk = prefab.AddComponent<disk>();
		disk.brokenparts = piece;
		disk.brokenpartsnumber = 4;
		prefab.AddComponent<MeshRenderer>();
		prefab.AddComponent<Rigidbody>();
		var thrower = add<diskthrow>("diskthrow");
		thrower.disk = prefab;
		thrower.quit = control.quit;
		thrower.mainpanel = control.main;
		// Four throwing points in a row at z 30: i from 0 to 3 gives x = -15, -5, 5 and 15.
		thrower.throwingpoint = Enumerable.Range(0, 4).Select(i => at("throwingpoint" + i, i * 10 - 15, 30)).ToArray();
		add<checkstatus>("checkstatus");
	}

	// Mission n's group is as large as its kill target; mission 3 has no rule, so one soldier.
	static readonly int[] groupsizes = { 1, 2, 1, 2, 3, 2, 3, 4 };
	/// <summary>
	/// One starting status per mission group, in the same order as groupsizes.
	/// </summary>
	static readonly NWEEMENYAI.Status[] groupstates =
	{
		NWEEMENYAI.Status.petrol, NWEEMENYAI.Status.firing, NWEEMENYAI.Status.relaxedpetrol, NWEEMENYAI.Status.idel,
		NWEEMENYAI.Status.holdingcaptive, NWEEMENYAI.Status.changeingposition, NWEEMENYAI.Status.firing, NWEEMENYAI.Status.petrol,
	};

	static void missions()
	{
		var player = make("Player", null, "Player");
		var manager = add<MISSITIONMANAGER>("MISSITIONMANAGER");
		manager.player = player;
		// Player positions sit at x 0, 100, up to 700, which matches the x = g * 100 offset of
		// enemy group g, so each position is next to its group.
		manager.playerpositions = Enumerable.Range(0, 8).Select(i => at("playerposition" + (i + 1), i * 100, 0)).ToArray();
		var bullet = make("enemybullet", null, "enemybullet");
		bullet.AddComponent<Rigidbody>();
		bullet.SetActive(false);
		var groups = new GameObject[8][];
		for (int g = 0; g < 8; g++)
			groups[g] = Enumerable.Range(0, groupsizes[g]).Select(k => soldier("enemy" + (g + 1) + k, g * 100 + k * 3, groupstates[g], bullet)).ToArray();
		manager.enemieslevel1 = groups[0];
		manager.enemieslevel2 = groups[1];
		manager.enemieslevel3 = groups[2];
		manager.enemieslevel4 = groups[3];
		manager.enemieslevel5 = groups[4];
		manager.enemieslevel6 = groups[5];
		manager.enemieslevel7 = groups[6];
		manager.enemieslevel8 = groups[7];
		// These two soldiers stand at x 700, the eighth player position, but they are not placed
		// in any enemieslevel array.
		soldier("commander", 700, NWEEMENYAI.Status.petrol, bullet);
		soldier("guard", 703, NWEEMENYAI.Status.idel, bullet);
		manager.level9helicopter = at("helicopter", 700, 40);
		// Deactivating the helicopter also makes its four gunners inactive, so hit and the frame
		// loop ignore them until something activates it.
		manager.level9helicopter.SetActive(false);
		for (int k = 0; k < 4; k++)
		{
			var gunner = at("gunner" + k, 700, 40, manager.level9helicopter).AddComponent<EnemyAi>();
			// Each gunner's two patrol points sit 5 units apart along x, from 690 to 705.
			gunner.petrolpoints = new[] { at("petrolpoint", 690 + k * 5, 30), at("petrolpoint", 690 + k * 5, 35) };
			gunner.firingpositionmain = arm(gunner.gameObject);
			// This works because arm creates firingposition as the only child of
			// firingpositionmain, so GetChild(0) returns it.
			gunner.firingposition = gunner.firingpositionmain.transform.GetChild(0).gameObject;
			gunner.bullet = bullet;
			gunner.firingrate = 1;
			gunner.accuracy = 2;
		}

		var gui = make("gui");
		gui.AddComponent<ingamegui>();
		manager.mainpanel = add<dfPanel>("mainpanel", gui);
		manager.missionpasspanel = add<dfPanel>("missionpasspanel", gui);
		buttons(manager.missionpasspanel, "nextlevel");
		// The pass and fail panels are hidden by deactivating their objects rather than through
		// IsVisible.
		manager.missionpasspanel.gameObject.SetActive(false);
		manager.missionfailpanel = add<dfPanel>("missionfailpanel", gui);
		buttons(manager.missionfailpanel, "restart");
		manager.missionfailpanel.gameObject.SetActive(false);
	}

	// A soldier under a parent that also holds its hidingpoint, with two patrol points of its own.
	static GameObject soldier(string name, float x, NWEEMENYAI.Status status, GameObject bullet)
	{
		var parent = at(name + "parent", x, 10);
		var hiding = at("hidingpoint", x, 5, parent);
		var ai = at(name, x, 10, parent).AddComponent<NWEEMENYAI>();
		ai.cruttentStatus = status;
		ai.targettag = "Player";
		ai.petrolpoints = new[] { at("petrolpoint", x - 5, 20), at("petrolpoint", x + 5, 20) };
		ai.hidingpoint = hiding;
		ai.firingpositionmain = arm(ai.gameObject);
		ai.firingposition = ai.firingpositionmain.transform.GetChild(0).gameObject;
		ai.bullet = bullet;
		ai.firingrate = 1;
		ai.accuracy = 2;
		ai.standwhilepetroltime = 2;
		return ai.gameObject;
	}

	static GameObject arm(GameObject body)
	{
		// Adds the agent, collider and animation components the soldier scripts read, plus a
		// two-level firing-position chain under the body.
		body.AddComponent<NavMeshAgent>();
		body.AddComponent<BoxCollider>();
		body.AddComponent<Animation>();
		var main = make("firingpositionmain", body);
		make("firingposition", main);
		return main;
	}

	static dfControl control(string name)
	{
		// Returns the first control with this name that is currently shown. If none matches,
		// including when the name is empty, it returns null.
		return UnityEngine.Object.FindObjectsOfType<dfControl>().FirstOrDefault(c => c.name == name && c.shown);
	}

	/// <summary>
	/// One player's command: click NAME, key NAME, wait SECONDS, slide NAME VALUE, shoot, hit,
	/// headshot or show.
	/// </summary>
	public static void command(string line)
	{
		// words[1] is used as a control name, a key name or a number depending on the verb; the
		// control lookup runs for every line, even when it is not used.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var verb = words.Length > 0 ? words[0] : "";
		var name = words.Length > 1 ? words[1] : "";
		var found = control(name);
		float number;
		KeyCode key;
		// A click on a name that is missing or hidden fails this test and falls through to the
		// unknown-command message.
		if (verb == "click" && found != null)
			found.Click();
		else if (verb == "key" && Enum.TryParse(name, out key))
		{
			// The key is held for exactly one frame: that frame's Update calls see it, and Frame
			// releases it at the end.
			Input.Press(key);
			Engine.Frame();
		}
		else if (verb == "wait" && float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			Engine.Wait(number);
		else if (verb == "slide" && found is dfProgressBar && words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			((dfProgressBar)found).Value = number;
		else if (verb == "shoot")
			shoot();
		else if (verb == "hit" || verb == "headshot")
			hit(verb == "headshot");
		else if (verb == "show")
			show();
		else if (verb != "")
			Console.WriteLine("unknown command or name: " + line);
	}

	static void shoot()
	{
		// On the range levels a shot only raises the shot counter; disks are broken separately
		// with hit.
		if (Application.loadedLevel != 3)
		{
			levelcompleted.totalshoot++;
			return;
		}
		MISSITIONMANAGER.bulletfired++;
		var player = GameObject.Find("Player").transform;
		// The children are placed while the bullet is still at the origin. Because positions are
		// kept relative to the parent, moving the bullet afterwards carries them along.
		var round = make("Bullet", null, "Bullet");
		var mesh = at("bulletmesh", 0, 0, round);
		var follow = at("bulletcamera", 0, -2, round);
		follow.AddComponent<Camera>();
		follow.AddComponent<bulletcamrotate>();
		var action = at("actioncamera", 3, -3, round);
		action.AddComponent<Camera>();
		action.AddComponent<deattachparrents>();
		action.AddComponent<actioncamera>().looktarget = mesh;
		round.transform.position = player.position;
		round.transform.rotation = player.rotation;
	}

	static void hit(bool head)
	{
		if (Application.loadedLevel != 3)
		{
			// Takes the first active disk; the inactive template is never returned, so null means
			// no thrown copy exists.
			var flying = UnityEngine.Object.FindObjectsOfType<disk>().FirstOrDefault();
			if (flying == null)
				Console.WriteLine("no disk is flying");
			else
				flying.diskHit();
			return;
		}
		// Takes the first active soldier or gunner. The headshot flag and kill count change before
		// the enemy is removed, which happens at once because no frame is running.
		var enemy = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b is NWEEMENYAI || b is EnemyAi);
		if (enemy == null)
		{
			Console.WriteLine("no enemy is alive");
			return;
		}
		if (head)
			MISSITIONMANAGER.headshot = true;
		MISSITIONMANAGER.enemykilled++;
		UnityEngine.Object.Destroy(enemy.gameObject);
	}

	static void show()
	{
		// Prints labels with their text and bars with their value in invariant format; every other
		// shown control prints only its name.
		foreach (var c in UnityEngine.Object.FindObjectsOfType<dfControl>().Where(c => c.shown))
		{
			if (c is dfLabel)
				Console.WriteLine(c.name + ": " + ((dfLabel)c).Text);
			else if (c is dfProgressBar)
				Console.WriteLine(c.name + ": " + ((dfProgressBar)c).Value.ToString(CultureInfo.InvariantCulture));
			else
				Console.WriteLine(c.name);
		}
	}
}
