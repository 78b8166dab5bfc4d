using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's three scenes laid out in code, as Unity's editor would hold them: 0 the level select,
/// 1 levels 1 to 3 (GameController), 2 levels 4 to 10 (Scene2Controller). Boxes stand for colliders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// One briefing per level in order, read at level minus one: level 3 shows "Take the base...".
	/// Levels 8 and 9 share a text.
	/// </summary>
	public static readonly string[] Briefings =
	{
		"Clear the base.", "Stop the convoy before it reaches its fifth waypoint.", "Take the base; the runner must not get away.",
		"Take out the tower snipers.", "The courier must not reach the escape zone.", "Take out the officer.",
		"Bring down the gunship.", "Stop the paratroopers.", "Stop the paratroopers.", "Clear the drop points from the air.",
	};

	public static void Register()
	{
		// These indices are the ones LoadScene takes; the tests load 0 to reach the level select.
		Host.Scenes[0] = LevelSelectScene;
		Host.Scenes[1] = Scene1;
		Host.Scenes[2] = Scene2;
	}

	static void LevelSelectScene()
	{
		GameObject screen = new GameObject("LevelSelect");
		SpriteSwap swap = screen.AddComponent<SpriteSwap>();
		// One locked sprite is shared by every locked button, and the tests compare it by
		// reference.
		swap.locked = new Sprite();
		swap.buttons = new Button[10];
		swap.unlocked = new Sprite[10];
		// Ten buttons, one per level: buttons[i] stands for level i + 1. With five levels
		// unlocked, buttons[5] keeps the locked sprite.
		for (int i = 0; i < 10; i++)
		{
			GameObject button = Make("Level " + (i + 1), screen, 0, 0, 0);
			button.AddComponent<Image>();
			swap.buttons[i] = button.AddComponent<Button>();
			swap.unlocked[i] = new Sprite();
		}
		screen.AddComponent<LevelSelect>();
	}

	static void Scene1()
	{
		GameController controller = Common<GameController>();
		controller.PlayerPrefab = Player(null);
		Make("PlayerOrigion1", null, 0, 1, 0);
		Make("PlayerOrigion2", null, 0, 1, 0);
		Make("PlayerOrigion3", null, 0, 1, 0);
		Make("BaseOrigion1", null, 0, 0, 40);
		Make("ConvoyOrigion", null, 40, 0, 0);
		Make("BaseOrigion3", null, 0, 0, 40);
		Make("escapezone", null, 0, 0, 100);
		// The convoy's route, in the order the tag find returns it.
		for (int i = 0; i < 6; i++)
			Box(Make("Waypoint" + i, null, 40, 0.5f, 20 + 40 * i, "Waypoint"), 4, 4, 4, true).gameObject.AddComponent<WaypointScript>();

		GameObject base1 = Host.Prefab("Base1");
		Soldier(base1, -10, 0, true);
		Soldier(base1, 10, 0, true);
		Soldier(base1, 0, 10, false);
		Guard(base1, 5, 15);

		GameObject convoy = Host.Prefab("Convoy");
		for (int i = 0; i < 2; i++)
		{
			// The trucks sit at z 0 and -12. Soldier i stands at x = 6 - 12i, z = -6: x 6 for the
			// right-side soldier and -6 for the left, halfway between the trucks.
			GameObject truck = Make("Truck", convoy, 0, 1, -12 * i, "ConvoyVehicle");
			Box(truck, 3, 2, 6);
			truck.AddComponent<ConvoyScript>().translationSpeed = 5;
			GameObject soldier = Make("ConvoySoldier", convoy, 6 - 12 * i, 0.5f, -6, "Enemy");
			soldier.AddComponent<Animation>();
			soldier.AddComponent<CharacterController>();
			soldier.AddComponent<DamageManager>();
			soldier.AddComponent<ConvoySoldier>().ConvoySideRight = i == 0;
			Make("Gun", soldier, 0, 0, 0).AddComponent<EnemyFire>();
		}

		GameObject base3 = Host.Prefab("Base3");
		Guard(base3, -8, 10);
		Guard(base3, 8, 10);
		// Tagged Enemy here but Package on levels 5 and 6, where the tests find the courier by
		// that tag.
		Runner("Runner", base3, 0, 20, "Enemy");
		// Indexed by level minus one: base1 is level 1, the convoy level 2, base3 level 3.
		controller.basePrefab = new[] { base1, convoy, base3 };
	}

	static void Scene2()
	{
		Scene2Controller controller = Common<Scene2Controller>();
		controller.PlayerPrefab = Player(null);
		for (int level = 4; level <= 10; level++)
			Make("PlayerOrigion" + level, null, 0, level == 10 ? 20 : 1, 0);
		for (int level = 4; level <= 9; level++)
			Make("BaseOrigion" + level, null, 0, level == 7 ? 30 : 0, 40);
		Make("escapezone", null, 0, 0, 62);
		Make("deployzone", null, 30, 0, 40);
		Make("Helipad", null, 0, 0, 40);
		Make("Level10DropPoint", null, -30, 0, 60, "Level10DropPoint");
		Make("Level10DropPoint", null, 0, 0, 80, "Level10DropPoint");
		Make("Level10DropPoint", null, 30, 0, 60, "Level10DropPoint");

		GameObject base4 = Host.Prefab("Base4");
		Sniper(base4, -15, 10);
		Sniper(base4, 0, 20);
		Sniper(base4, 15, 10);

		GameObject base5 = Host.Prefab("Base5");
		Runner("Courier", base5, 0, 10, "Package");
		Guard(base5, -10, 5);
		Sniper(base5, 10, 15);

		GameObject base6 = Host.Prefab("Base6");
		// The tests find this one by the name Officer. The pick-up's own officer prefab clones as
		// Officer(Clone), which keeps the two apart.
		Runner("Officer", base6, 0, -10, "Package");
		GameObject commando = Make("Commando", base6, 10, 0.5f, 10, "Enemy");
		Box(commando, 1, 1, 1);
		commando.AddComponent<Animator>();
		commando.AddComponent<DamageManager>();
		commando.AddComponent<Commando>();
		Make("Rifle", commando, 0, 0, 0).AddComponent<EnemyFire>();
		Make("PickUp", base6, 40, 1, -10).AddComponent<Amb_Vehicle>().officer_prefab = Host.Prefab("Officer");

		GameObject base7 = Host.Prefab("Base7");
		GameObject gunship = Make("Gunship", base7, 0, 0, 0, "Gunship");
		Box(gunship, 6, 3, 10);
		gunship.AddComponent<HeliHealth>();
		gunship.AddComponent<HeliLanding>();
		Make("Rotor", gunship, 0, 1.5f, 0).AddComponent<Backfan>();
		GameObject gun = Make("GattlingGun", gunship, 0, 0, 0);
		gun.AddComponent<AudioSource>();
		gun.AddComponent<GattlingGun>();
		Make("Flash", gun, 0, 0, 0).AddComponent<ParticleSystem>();

		GameObject heli = Host.Prefab("PlayerHeli");
		Make("Rotor", heli, 0, 3, 0).AddComponent<Backfan>();
		Player(heli).AddComponent<AdjustOwnPosition>().myPosition = Make("Seat", heli, 0, 1, 0).transform;
		controller.PlayerHeliPrefab = heli;

		GameObject base10 = Host.Prefab("Base10");
		Soldier(base10, 0, 0, true);
		// Indexed by level minus four: base4 is level 4, ParaDropHeli level 8, C130 level 9 and
		// base10 level 10.
		controller.basePrefab = new[] { base4, base5, base6, base7, Aircraft<ParaDropHeli>(), Aircraft<C130>(), base10 };
	}

	// What both level scenes hold: the menus, the game manager, the blood overlay and the ground.
	static T Common<T>() where T : MonoBehaviour, new()
	{
		GameObject canvas = new GameObject("Canvas");
		InGameMenues menus = canvas.AddComponent<InGameMenues>();
		canvas.AddComponent<Text_Editer>();
		canvas.AddComponent<TouchUI>();
		menus.Briefings = Briefings;
		menus.BriefingPanel = Make("BriefingPanel", canvas, 0, 0, 0);
		menus.BriefingText = Make("BriefingText", menus.BriefingPanel, 0, 0, 0);
		menus.BriefingText.AddComponent<Text>();
		menus.SuccessEndMenu = Make("SuccessEndMenu", canvas, 0, 0, 0);
		menus.FailEndMenu = Make("FailEndMenu", canvas, 0, 0, 0);
		// The panel and end menus start hidden. The tests read activeSelf on them to tell the
		// outcome.
		menus.BriefingPanel.SetActive(false);
		menus.SuccessEndMenu.SetActive(false);
		menus.FailEndMenu.SetActive(false);

		GameObject manager = new GameObject("GameManager");
		T controller = manager.AddComponent<T>();
		manager.AddComponent<AlarmScript>();
		manager.AddComponent<HealthBar>().m_Slider = Make("HealthSlider", canvas, 0, 0, 0).AddComponent<Slider>();
		new GameObject("Blood").AddComponent<Image>();
		// A box 1 high centred at -0.5 puts the ground's top at y 0, where a 1-high soldier at y
		// 0.5 stands.
		Box(Make("Terrain", null, 0, -0.5f, 0, "Terrain"), 2000, 1, 2000);
		return controller;
	}

	// The player under parent, or as a prefab of its own: its camera aims for the touch controls.
	static GameObject Player(GameObject parent)
	{
		GameObject player = parent == null ? Host.Prefab("Player") : Make("Player", parent, 0, 0, 0);
		player.tag = "Player";
		Box(player, 1, 2, 1);
		player.AddComponent<Health>();
		player.AddComponent<FPSInputControllerMobile>();
		GameObject camera = Make("Camera", player, 0, 0.5f, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<AimDetection>();
		return player;
	}

	// Levels 8 and 9: the aircraft drops soldiers that turn into paratroopers. No physics drops a
	// trooper here: its trigger reaches down to the ground, so it lands as it appears.
	static GameObject Aircraft<T>() where T : C130, new()
	{
		GameObject landed = Host.Prefab("Soldier");
		Soldier(landed, 0, 0, false);
		Make("Parachute", landed, 0, 2, 0).AddComponent<DeadParachute>();
		GameObject trooper = Host.Prefab("Trooper");
		Box(trooper, 1, 30, 1, true);
		trooper.AddComponent<Trooper>().Soldier = landed;
		GameObject jumper = Host.Prefab("Jumper");
		jumper.tag = "Enemy";
		Box(jumper, 1, 1, 1);
		jumper.AddComponent<DamageManager>();

		// The prefab takes T's name. ParaDropHeli meets the T : C130 constraint, so it is a C130
		// and takes the same Soldier and Trooper fields.
		GameObject aircraft = Host.Prefab(typeof(T).Name);
		T drops = Make(typeof(T).Name, aircraft, 0, 10, 0).AddComponent<T>();
		drops.Soldier = jumper;
		drops.Trooper = trooper;
		return aircraft;
	}

	static GameObject Soldier(GameObject parent, float x, float z, bool still)
	{
		GameObject soldier = Make("Soldier", parent, x, 0.5f, z, "Enemy");
		soldier.AddComponent<Animation>();
		soldier.AddComponent<EnemyWithGun>().ISstill = still;
		Make("Gun", soldier, 0, 0, 0).AddComponent<EnemyFire>();
		return soldier;
	}

	static void Guard(GameObject parent, float x, float z)
	{
		GameObject guard = Make("Guard", parent, x, 0.5f, z, "Enemy");
		Box(guard, 1, 1, 1);
		guard.AddComponent<DamageManager>();
		guard.AddComponent<Enemy>();
		Make("Pistol", guard, 0, 0, 0).AddComponent<EnemyPistolFire>();
	}

	static void Sniper(GameObject parent, float x, float z)
	{
		GameObject sniper = Make("TowerSoldier", parent, x, 10, z, "Enemy");
		Box(sniper, 1, 1, 1);
		sniper.AddComponent<Animation>();
		sniper.AddComponent<DamageManager>();
		sniper.AddComponent<TowerSoldier>();
		Make("Rifle", sniper, 0, 0, 0).AddComponent<SniperShoot>();
	}

	static void Runner(string name, GameObject parent, float x, float z, string tag)
	{
		GameObject runner = Make(name, parent, x, 0.5f, z, tag);
		Box(runner, 1, 1, 1);
		runner.AddComponent<Animation>();
		runner.AddComponent<DamageManager>();
		runner.AddComponent<EscapeScript>();
	}

	// An object at (x, y, z) under parent, or at the scene's root where parent is null.
	public static GameObject Make(string name, GameObject parent, float x, float y, float z, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		// Parent first, then the local position. SetParent keeps the world position, so setting it
		// earlier would leave (x, y, z) in world coordinates.
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	public static Collider Box(GameObject g, float width, float height, float depth, bool trigger = false)
	{
		Collider box = g.AddComponent<Collider>();
		box.size = new Vector3(width, height, depth);
		box.isTrigger = trigger;
		return box;
	}
}
