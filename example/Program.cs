// The game's start: it does the engine's part on the stand-in in stubs/. It builds the two scenes in code,
// with the values a scene's inspector would hold (blank art: named objects only), loads the splash and
// runs frames by the commands typed on standard input, one a line.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// An optional first argument seeds Random, for a repeatable session.
if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
Scenes.Setup();
for (string line; (line = Console.ReadLine()) != null; ) Scenes.Command(line);

public static class Scenes
{
	public static void Setup()
	{
		Screen.width = 960;
		Screen.height = 640;
		Engine.scenes = new List<Action> { Splash, Game };
		Engine.Load(0);
	}

	// frames N | click X Y | press KEY | release KEY | show
	public static void Command(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = w.Length > 0 ? w[0] : "";
		if (verb == "frames" && w.Length == 2 && int.TryParse(w[1], out int n))
			while (n-- > 0) Engine.Frame();
		else if (verb == "click" && w.Length == 3 && float.TryParse(w[1], out float x) && float.TryParse(w[2], out float y))
		{
			Input.Click(x, y);
			Engine.Frame();
		}
		else if ((verb == "press" || verb == "release") && w.Length == 2 && Enum.TryParse(w[1], out KeyCode key))
		{
			if (verb == "press") Input.KeyDown(key); else Input.KeyUp(key);
			Engine.Frame();
		}
		else if (verb == "show") Show();
		else if (verb != "") Console.WriteLine("unknown command: " + line);
	}

	static void Show()
	{
		foreach (GUITexture t in Engine.Live<GUITexture>()) if (t.enabled) Console.WriteLine("image " + t.gameObject.name + " " + t.pixelInset);
		foreach (GUIText t in Engine.Live<GUIText>()) if (t.enabled) Console.WriteLine("text " + t.gameObject.name + " \"" + t.text + "\"");
		foreach (var d in GUI.drawn) Console.WriteLine("gui " + d.what + " " + d.position);
		foreach (AudioSource s in Engine.Live<AudioSource>()) if (s.isPlaying) Console.WriteLine("playing " + s.clip.name);
		foreach (GameObject g in Engine.objects)
			if (g.name.EndsWith("(Clone)") && Math.Abs(g.transform.position.x) < 10) Console.WriteLine("road " + g.name + " " + g.transform.position);
	}

	static void Splash()
	{
		Obj("Splash").AddComponent<PreLoader>().banner = Obj("Banner").AddComponent<GUITexture>();
	}

	static void Game()
	{
		GameObject camera = Obj("Main Camera", null, 0, 3, -16);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		GameObject laser = Obj("Laser");
		LaserMovement beam = laser.AddComponent<LaserMovement>();
		beam.laserSpeed = 60;
		beam.lifetime = 1.5f;
		GameObject beamHit = Obj("LaserHit", laser.transform);
		beamHit.AddComponent<LaserHitScanner>().laser = beam;
		Box<Collider>(beamHit, 0.5f, 0.5f, 1, true);
		Obj("LaserGlow", laser.transform, 0, 2, 0).AddComponent<Projetor>().target = laser.transform;
		Engine.Prefab(laser);

		GameObject wreck = Obj("Wreck");
		wreck.AddComponent<RagDestruction>();
		wreck.AddComponent<Rigidbody>();
		Engine.Prefab(wreck);

		GameObject car = Obj("Player");
		Player player = car.AddComponent<Player>();
		player.controller = Box<CharacterController>(car, 1.5f, 1, 3);
		player.motor_sound = Sound(car, "motor");
		for (int i = 0; i < 4; i++) player.F_Wheels[i] = Obj("Wheel" + i, car.transform, i % 2 == 0 ? -0.7f : 0.7f, -0.4f, i < 2 ? 1 : -1);
		player.muzzleFlash = Obj("MuzzleFlash", car.transform, 0, 0, 1.6f).transform;
		player.muzzleFlash.gameObject.SetActive(false);
		player.laser = laser;
		player.RagCar = wreck;
		player.coinPickupSound = new AudioClip { name = "coin" };
		GameObject carHit = Obj("HitScanner", car.transform);
		carHit.AddComponent<PlayerHitScanner>().player = player;
		Box<Collider>(carHit, 1.5f, 1, 3, true);
		Engine.Prefab(car);

		GameObject explosion = Obj("Explosion");
		explosion.AddComponent<KillPS>();
		Engine.Prefab(explosion);
		var enemies = new GameObject[2];
		for (int i = 0; i < enemies.Length; i++)
		{
			GameObject e = enemies[i] = Obj("Enemy" + (i + 1));
			e.tag = "Enemy";
			Enemy enemy = e.AddComponent<Enemy>();
			enemy.controller = Box<CharacterController>(e, 2, 1, 4);
			enemy.explosion = explosion;
			Engine.Prefab(e);
		}

		GameObject lamp = Obj("Lamppost");
		lamp.AddComponent<Lamppost>().slight = Obj("Light", lamp.transform, 0, 4, 0).AddComponent<Light>();
		Engine.Prefab(lamp);
		GameObject ground = Obj("Road", null, 0, -3, 150);
		Road road = ground.AddComponent<Road>();
		road.mesh = ground.AddComponent<MeshRenderer>();
		road.mesh.material = new Material { name = "road" };
		road.speedRoll = 0.1f;
		road.cactus = lamp;
		Box<Collider>(ground, 20, 1, 400);

		GameObject manager = Obj("GameManager");
		manager.AddComponent<Main>().gameCenter = true;
		manager.AddComponent<InputManager>();
		manager.AddComponent<Preferences>();
		SoundManager sound = manager.AddComponent<SoundManager>();
		sound.Menu = Sound(manager, "menu music");
		sound.Level = Sound(manager, "level music");

		GUIManager_Main gui = manager.AddComponent<GUIManager_Main>();
		foreach (FieldInfo f in typeof(GUIManager_Main).GetFields())
			if (f.FieldType == typeof(GUITexture)) f.SetValue(gui, Obj(f.Name).AddComponent<GUITexture>());
			else if (f.FieldType == typeof(GUIText)) f.SetValue(gui, Obj(f.Name).AddComponent<GUIText>());
		gui.GUI_GXCoin.fontSize = 32;
		gui.AmmoCountStyle = new GUIStyle { fontSize = 40 };
		gui.RECT_Screen = new Rect(0, 0, 1024, 768);
		gui.RECT_MainMenu_Title = new Rect(212, 470, 600, 220);
		gui.RECT_MainMenu_Start = new Rect(387, 280, 250, 120);
		gui.RECT_MainMenu_Settings = new Rect(40, 40, 220, 100);
		gui.RECT_MainMenu_More = new Rect(764, 40, 220, 100);
		gui.RECT_MainMenu_Leaderboard = new Rect(402, 40, 220, 100);
		gui.RECT_Settings_FX = new Rect(312, 520, 400, 90);
		gui.RECT_Settings_Music = new Rect(312, 410, 400, 90);
		gui.RECT_Settings_Rate = new Rect(312, 300, 400, 90);
		gui.RECT_Settings_Instruc = new Rect(312, 190, 400, 90);
		gui.RECT_Settings_Back = new Rect(40, 40, 220, 100);
		gui.RECT_Instruc_Back = new Rect(40, 40, 220, 100);
		gui.RECT_GameOver_AdLink = new Rect(764, 40, 220, 100);
		gui.RECT_GameOver_Back = new Rect(40, 40, 220, 100);
		gui.RECT_Ammo_Count = new Rect(884, 160, 120, 60);
		gui.Rect_Ammo = new Rect(884, 40, 120, 120);
		gui.RECT_Coin = new Rect(20, 668, 80, 80);
		gui.RECT_MenuReturn = new Rect(924, 668, 80, 80);
		gui.TX_GameScore = new Vector2(110, 720);
		gui.TX_YouScore = new Vector2(512, 450);
		gui.TX_Score1 = new Vector2(512, 350);
		gui.TX_Score2 = new Vector2(512, 300);
		gui.TX_Score3 = new Vector2(512, 250);

		LevelManager level = manager.AddComponent<LevelManager>();
		level.road = road;
		level.player = car;
		level.enemys = enemies;
		level.add_coin = Pickup("Coin");
		level.add_sack = Pickup("Sack");
		level.add_ammo = Pickup("Ammo");
		level.crashSound = new AudioClip { name = "crash" };
		// Enemy lanes, then pickup slots
		level.callArray = new[] {
			new CallArray { enemy_position = new[] { -3f }, addcall_position = new[] { 3f } },
			new CallArray { enemy_position = new[] { 3f }, addcall_position = new[] { -3f } },
			new CallArray { enemy_position = new[] { 0f }, addcall_position = new[] { -3f } },
			new CallArray { enemy_position = new[] { -3f, 3f }, addcall_position = new[] { 0f } },
		};
	}

	static GameObject Pickup(string tag)
	{
		GameObject item = Obj(tag);
		PowerUp power = item.AddComponent<PowerUp>();
		power.controller = Box<CharacterController>(item, 1, 1, 1);
		power.starsystem = item.AddComponent<ParticleSystem>();
		power.speedAcceleration = 24;
		GameObject mark = Obj(tag + "Trigger", item.transform);
		mark.tag = tag;
		Box<Collider>(mark, 1, 1, 1, true);
		Engine.Prefab(item);
		return item;
	}

	static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static T Box<T>(GameObject go, float x, float y, float z, bool trigger = false) where T : Collider, new()
	{
		T box = go.AddComponent<T>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static AudioSource Sound(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = clip };
		return source;
	}
}
