// The example's levels, built in code the way the game's scenes join its scripts; all art is a
// blank placeholder. The tests build levels here too.
using System;
using UnityEngine;
using RAIN.Action;
using RAIN.BehaviorTrees;
using RAIN.Core;
using RAIN.Navigation;
using RAIN.Navigation.Waypoints;

/// <summary>
/// Builds each level's scene in code: it creates GameObjects, adds the game's components and sets
/// their fields directly, turning shared models and effects into templates through Engine.Prefab.
/// Start resets the engine, installs Build as its level builder and loads a level, and Build
/// chooses what to make from the number. Stage builds in a fixed order because later steps find
/// earlier objects by path, such as the player's cameras, Inventory, Display and ctfBase. The
/// player must therefore exist before the payload, flag, boss and arrows are built. SpawnMode is
/// the only static state, and only level 1 reads it.
/// </summary>
public static class Levels
{
	// Level 1's spawn mode, when the host is told one.
	public static SpawnType? SpawnMode;

	/// <summary>
	/// Each name must match both a public field of AnimalManager and that name plus "SP", because
	/// AnimalSpawns sets them by reflection. The index also fixes where the animal's spawn point
	/// sits on the circle.
	/// </summary>
	static readonly string[] Animals = { "frog", "cow", "dog", "rat", "horse", "goat", "sheep", "cat", "chicken", "bull" };

	// A fresh engine, showing level n.
	public static void Start(int level)
	{
		Engine.Reset();
		// Build is set as the engine's level builder before Load is asked for the level.
		Engine.BuildLevel = Build;
		Engine.Load(level, false);
	}

	/// <summary>
	/// Levels 1 to 3 are stages, 4 and 5 are message overlays and 6 is the workshop. Any other
	/// number, such as 0, a negative or 7, builds only the menu canvas.
	/// </summary>
	public static void Build(int level)
	{
		if (level >= 1 && level <= 3)
			Stage(level);
		else if (level == 4)
			Overlay("Stage Failed");
		else if (level == 5)
			Overlay("Stage Clear");
		else if (level == 6)
			Workshop();
		else
			Canvas();
	}

	// ---- placeholders ----

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		// This is set after parenting, so x, y and z are local to the parent when one is given and
		// world coordinates otherwise.
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	/// <summary>
	/// The object is made inactive at the parent's origin, so callers keep the reference to show it
	/// later.
	/// </summary>
	static GameObject Hidden(string name, GameObject parent)
	{
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	static Texture2D Tex(string name)
	{
		// A 1×1 texture, which only carries the name that the display components are given.
		Texture2D t = new Texture2D(1, 1);
		t.name = name;
		return t;
	}

	static AudioClip Clip(string name)
	{
		AudioClip c = new AudioClip();
		c.name = name;
		return c;
	}

	/// <summary>
	/// A negative height, the default, makes a cube: Box(g, 3, true) is 3×3×3. Box(g, 1, false, 2)
	/// is 1 wide, 2 high and 1 deep. A height of 0 stays 0.
	/// </summary>
	static BoxCollider Box(GameObject g, float size, bool trigger, float height = -1)
	{
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(size, height < 0 ? size : height, size);
		b.isTrigger = trigger;
		return b;
	}

	/// <summary>
	/// Gravity is off on every body built here; the caller only chooses whether it is kinematic.
	/// </summary>
	static Rigidbody Body(GameObject g, bool kinematic)
	{
		Rigidbody r = g.AddComponent<Rigidbody>();
		r.isKinematic = kinematic;
		r.useGravity = false;
		return r;
	}

	// A placeholder prefab: a blank model, and a particle effect when it is one.
	static GameObject Thing(string name, bool particles = false)
	{
		// Callers get back whatever Engine.Prefab returns for g, and add further components to
		// that object.
		GameObject g = Obj(name);
		g.AddComponent<Renderer>();
		if (particles)
			g.AddComponent<ParticleSystem>();
		return Engine.Prefab(g);
	}

	// ---- every level ----

	static GameObject Canvas()
	{
		// The canvas is made at the root under the name "Canvas", which is what Overlay looks up.
		// The loading image, the pause menu and the three stage panels start hidden; only the
		// Intro panel is active.
		GameObject canvas = Obj("Canvas");
		LoadOnClickPause menu = canvas.AddComponent<LoadOnClickPause>();
		menu.loadingImage = Hidden("Loading", canvas);
		menu.pauseUI = Hidden("Pause Menu", canvas);
		canvas.AddComponent<AudioSource>();
		IntroSelector intro = canvas.AddComponent<IntroSelector>();
		intro.panel = Obj("Intro", canvas);
		intro.stage1 = Hidden("Stage 1", intro.panel);
		intro.stage2 = Hidden("Stage 2", intro.panel);
		intro.stage3 = Hidden("Stage 3", intro.panel);
		return canvas;
	}

	static void Overlay(string name)
	{
		// An overlay reuses the canvas a stage built. Without one it makes a bare canvas that has
		// no menu components, and the message object is added as a child either way.
		GameObject canvas = GameObject.Find("/Canvas") ?? Obj("Canvas");
		Obj(name, canvas);
	}

	// ---- stages 1 to 3 ----

	static void Stage(int level)
	{
		GameObject canvas = Canvas();
		// The 400×1×400 collider is centred at y -1, so its top face is at y -0.5.
		GameObject ground = Obj("Ground", null, 0, -1, 0);
		ground.tag = "ground";
		ground.AddComponent<BoxCollider>().size = new Vector3(400, 1, 400);

		GameObject em = Obj("EnemyManager");
		EnemyManager manager = em.AddComponent<EnemyManager>();
		SurvivalPlayerCheck check = em.AddComponent<SurvivalPlayerCheck>();
		// Level 2 is always CTF and level 3 always Survival. Level 1 takes SpawnMode, falling back
		// to Normal: with SpawnMode set to Survival, level 1 spawns as Survival; with it unset, it
		// spawns as Normal.
		manager.spawnMode = level == 2 ? SpawnType.CTF : level == 3 ? SpawnType.Survival : SpawnMode ?? SpawnType.Normal;
		manager.maxEnemyCount = 6;
		manager.survivalPlayerCheck = check;
		AnimalManager animals = AnimalSpawns(manager);
		// Player must run before the two Finds below, which reach its cameras by path.
		GameObject player = Player(manager, animals);
		Camera fps = GameObject.Find("/First Person Controller/Main Camera").camera;
		Camera tps = GameObject.Find("/First Person Controller/Third Person Camera").camera;

		// On levels 2 and 3 the payload stays null, and that null is handed to the manager and to
		// every spawn point.
		GameObject payload = null;
		if (level == 1)
			payload = Payload(fps, tps);
		manager.player = player;
		manager.payload = payload;
		manager.playerHealth = player.GetComponent<playerHealth>();
		// Enemy templates are rebuilt for each stage because the shooter's behaviour depends on
		// the level number.
		manager.enemyMelee = Enemy("Melee Enemy", false, level);
		manager.enemyShoot = Enemy("Shooter Enemy", true, level);
		manager.enemyShootCTF = manager.enemyShoot;
		manager.waveSP = new[] { Obj("Wave SP 1", null, 30, 0, 30).transform, Obj("Wave SP 2", null, -30, 0, 30).transform };
		manager.ctfSP = new[] { Obj("CTF SP 1", null, 20, 0, 40).transform, Obj("CTF SP 2", null, -20, 0, 40).transform, Obj("CTF SP 3", null, 0, 0, 45).transform };
		manager.ctfENDSP = new[] { Obj("CTF End SP 1", null, 10, 0, -10).transform, Obj("CTF End SP 2", null, -10, 0, -10).transform };
		// There are four spawn points, given as x,z pairs: (50,0), (-50,0), (0,-50) and (36,36).
		// Each one only spawns the melee enemy.
		float[,] points = { { 50, 0 }, { -50, 0 }, { 0, -50 }, { 36, 36 } };
		for (int i = 0; i < points.GetLength(0); i++)
		{
			spawnNormal sp = Obj("Spawn " + (i + 1), null, points[i, 0], 0, points[i, 1]).AddComponent<spawnNormal>();
			sp.enemyManager = manager;
			sp.enemy = manager.enemyMelee;
			sp.player = player;
			sp.payload = payload;
			sp.survivalPlayerCheck = check;
		}

		// Fire and Fence are 3-wide trigger boxes on either side of the start, at x -12 and x 12,
		// both at z -12.
		Box(Obj("Fire", null, -12, 0, -12), 3, true).gameObject.AddComponent<TooHot>();
		Box(Obj("Fence", null, 12, 0, -12), 3, true).gameObject.AddComponent<antiCollide>();

		// The farmhouse exists only when Payload built it on level 1. On levels 2 and 3 the target
		// is replaced by the flag or the boss, so Arrows never receives a null target for a stage.
		GameObject target = GameObject.Find("/co_Farmhouse");
		if (level == 2)
			target = CaptureTheFlag();
		if (level == 3)
			target = Boss(canvas, player, animals, check);
		Arrows(level, player, fps, tps, target);
	}

	/// <summary>
	/// The ten animals sit on a circle of radius 8 around the origin, 36 degrees apart. Index 0,
	/// frog, is at (0,0,8); index 5, goat, at angle π, is at (0,0,-8).
	/// </summary>
	static AnimalManager AnimalSpawns(EnemyManager manager)
	{
		GameObject am = Obj("AnimalManager");
		AnimalManager animals = am.AddComponent<AnimalManager>();
		animals.enemyManager = manager;
		for (int i = 0; i < Animals.Length; i++)
		{
			string name = Animals[i];
			double a = i * Math.PI / 5;
			Transform[] sp = { Obj(name + " SP", null, (float)(8 * Math.Sin(a)), 0, (float)(8 * Math.Cos(a))).transform };
			GameObject animal = Obj(name);
			animal.tag = "ammo";
			// The trigger is raised by half its size, so it spans y 0 to 1 above the animal's
			// origin.
			Box(animal, 1, true).center = new Vector3(0, 0.5f, 0);
			Body(animal, true);
			animal.AddComponent<Animator>();
			animal.AddComponent<AnimalAnimator>();
			animal.AddComponent<Renderer>();
			animal.AddComponent<Pickupable>();
			animal.AddComponent<Halo>().enabled = false;
			Engine.Prefab(animal);
			// GetField returns null for a name with no public field, and SetValue on that null
			// then throws. Renaming a field in AnimalManager means changing Animals to match.
			typeof(AnimalManager).GetField(name + "SP").SetValue(animals, sp);
			typeof(AnimalManager).GetField(name).SetValue(animals, animal);
		}
		return animals;
	}

	static GameObject Player(EnemyManager manager, AnimalManager animals)
	{
		// Children are added in this order: Main Camera, Third Person Camera, Farmer, cotton,
		// Display, Inventory, Arm. Farmer must stay third to remain child index 2.
		GameObject player = Obj("First Person Controller", null, 0, 1, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		playerHealth health = player.AddComponent<playerHealth>();
		AntiHighJump jump = player.AddComponent<AntiHighJump>();
		jump.maxYSpeed = 10;
		// The speed buff's 50 passes; a harder push, such as TooHot's 60 on a buffed player, is cut.
		jump.maxKnockBack = 55;
		// Only the X axis is driven here, so the body turns left and right but does not tilt.
		player.AddComponent<MouseLookJS>().axes = MouseLookJS.RotationAxes.MouseX;
		speedBuffEffect buff = player.AddComponent<speedBuffEffect>();
		buff.controller = player;
		buff.speed = Tex("Speed Lines");

		GameObject main = Obj("Main Camera", player, 0, 0.8f, 0);
		Camera fps = main.AddComponent<Camera>();
		crosshair cross = main.AddComponent<crosshair>();
		cross.cx = Tex("Crosshair");
		cross.enemyManager = manager;
		main.AddComponent<changeCamera>();
		GameObject third = Obj("Third Person Camera", player, 0, 2, -5);
		Camera tps = third.AddComponent<Camera>();
		// The third person camera starts disabled, so the first person view is the one in use at
		// start.
		tps.enabled = false;
		antiClipping clip = third.AddComponent<antiClipping>();
		clip.theCamera = tps;
		// orPosY and orPosZ repeat this camera's local position from the Obj call above (2, -5),
		// and goPos is where it moves to. Keep both in step if the camera is moved.
		clip.orPosY = 2;
		clip.orPosZ = -5;
		clip.goPosY = 1.5f;
		clip.goPosZ = -1;
		clip.player = player;
		clip.time = 0.5f;
		third.AddComponent<SphereCollider>().isTrigger = true;
		Body(third, true);
		// antiClipping fades the model that it finds under child index 2.
		Obj("Farmer", player).AddComponent<Renderer>();
		// A single hidden cotton object is shared by playerHealth.cotton and buffDisplay.invuln.
		GameObject cotton = Hidden("cotton", player);
		cotton.AddComponent<Renderer>();
		health.cotton = cotton;
		health.heart = Tex("Heart");
		health.diePrefab = Thing("Farmer Down");
		health.diePrefab.AddComponent<showLose>();
		health.tpsCamera = tps;
		health.fpsCamera = fps;

		GameObject display = Obj("Display", player);
		// The tag and the path /First Person Controller/Display are how Boss finds this object
		// later.
		display.tag = "Display";
		DDisplay numbers = display.AddComponent<DDisplay>();
		numbers.tpsCamera = tps;
		numbers.fpsCamera = fps;
		ImpactDisplay impact = display.AddComponent<ImpactDisplay>();
		impact.tex = Tex("Impact Arrow");
		impact.tpsCamera = tps;
		impact.fpsCamera = fps;
		buffDisplay buffs = display.AddComponent<buffDisplay>();
		buffs.invuln = cotton;
		buffs.speed = player;
		buffs.invulnIcon = Tex("Shield Icon");
		buffs.speedIcon = Tex("Speed Icon");

		GameObject inv = Obj("Inventory", player);
		inv.tag = "inventory";
		Inventory inventory = inv.AddComponent<Inventory>();
		// Every listed name must be a public Inventory field. Each gets a texture named after the
		// field, except toaster, which gets "Toaster Icon".
		foreach (string field in new[] { "slot", "stone", "bull", "cat", "chicken", "cow", "dog", "frog", "goat", "horse", "rat", "sheep", "blank", "inactive", "ebutton", "select", "amount", "toaster" })
			typeof(Inventory).GetField(field).SetValue(inventory, Tex(field == "toaster" ? "Toaster Icon" : field));
		inventory.inventorySize = 4;
		inventory.tpsCamera = tps;
		inventory.fpsCamera = fps;
		inventory.animalManager = animals;
		inventory.enemyManager = manager;
		inv.AddComponent<Reloading>().tex = Tex("Reload Spinner");
		// A trigger box 6 wide and deep and 2 high surrounds the player, on a kinematic body.
		Box(inv, 6, true, 2);
		Body(inv, true);

		GameObject arm = Obj("Arm", player, 0.4f, 0.6f, 0.3f);
		arm.AddComponent<rotateArm>();
		raycastShooting aim = arm.AddComponent<raycastShooting>();
		aim.tpsCamera = tps;
		aim.fpsCamera = fps;
		changeAmmo ammo = arm.AddComponent<changeAmmo>();
		// The order of this map fixes the indexes used below: 0 stone, 1 cat, 2 goat, 3 chicken, 4
		// dog, 5 rat, 6 bull, 7 cow, 8 horse, 9 sheep, 10 frog. Reordering it means changing every
		// ammo[i] that follows.
		ammo.ammoMap = new[] { "stone", "cat", "goat", "chicken", "dog", "rat", "bull", "cow", "horse", "sheep", "frog" };
		ammo.ammo = new GameObject[ammo.ammoMap.Length];
		for (int i = 0; i < ammo.ammoMap.Length; i++)
		{
			// Every launcher sits 0.6 in front of the arm. The dog's is named "Scruffy"; all
			// others take their ammo name.
			ammo.ammo[i] = Obj(ammo.ammoMap[i] == "dog" ? "Scruffy" : ammo.ammoMap[i], arm, 0, 0, 0.6f);
			// Only the stone launcher, index 0, starts active.
			ammo.ammo[i].SetActive(i == 0);
		}
		// Stone does 20 damage; cat, goat and chicken each do 10.
		Stones(ammo.ammo[0], "Stone", inv).TheDamage = 20;
		Stones(ammo.ammo[1], "Catbullet", inv).TheDamage = 10;
		Stones(ammo.ammo[2], "goatBullet", inv).TheDamage = 10;
		Stones(ammo.ammo[3], "ChickenBullet", inv).TheDamage = 10;
		prefabDog dog = ammo.ammo[4].AddComponent<prefabDog>();
		dog.inventory = inv;
		dog.theBullet = Shot("Dog");
		dogBullet homing = dog.theBullet.gameObject.AddComponent<dogBullet>();
		homing.speed = 15;
		homing.TheDamage = 30;
		// Shot made this body non-kinematic; the dog bullet alone is switched back to kinematic.
		dog.theBullet.isKinematic = true;
		prefabRat rat = ammo.ammo[5].AddComponent<prefabRat>();
		rat.inventory = inv;
		rat.theBullet = Shot("Rat");
		rat.theBullet.gameObject.AddComponent<stoneBullet>().TheDamage = 10;
		// The cow (index 7) fires an explosive blast, with a LandingZone template for its aim
		// marker.
		prefabCow cow = ammo.ammo[7].AddComponent<prefabCow>();
		cow.inventory = inv;
		cow.theBullet = Blast("Cow");
		ammo.ammo[7].AddComponent<AudioSource>();
		ammo.ammo[7].AddComponent<projectileLight>().projectileCrossHair = Thing("LandingZone");
		// The bull (6) and sheep (9) launch nothing: they get the speed buff and the shield, each
		// with the inventory.
		ammo.ammo[6].AddComponent<speedbuff>().inventory = inv;
		prefabStone horse = ammo.ammo[8].AddComponent<prefabStone>();
		horse.inventory = inv;
		horse.theBullet = Shot("Horse");
		horse.theBullet.gameObject.AddComponent<KnockBack>();
		ammo.ammo[9].AddComponent<shieldOn>().inventory = inv;
		prefabStone frog = ammo.ammo[10].AddComponent<prefabStone>();
		frog.inventory = inv;
		frog.theBullet = Blast("Frog");
		inventory.ammoChanger = arm;
		return player;
	}

	// A bullet prefab: a body that the launcher throws, tagged as the player's.
	static Rigidbody Shot(string name)
	{
		// The bullet has a 0.2 radius sphere collider and a non-kinematic body with no gravity.
		GameObject g = Thing(name);
		g.tag = "PlayerBullet";
		g.AddComponent<SphereCollider>().radius = 0.2f;
		return Body(g, false);
	}

	/// <summary>
	/// The launcher's prefabStone gets a new bullet template. The bullet's stoneBullet is returned
	/// so the caller can set its damage.
	/// </summary>
	static stoneBullet Stones(GameObject launcher, string bullet, GameObject inventory)
	{
		prefabStone gun = launcher.AddComponent<prefabStone>();
		gun.inventory = inventory;
		gun.theBullet = Shot(bullet);
		return gun.theBullet.gameObject.AddComponent<stoneBullet>();
	}

	static Rigidbody Blast(string name)
	{
		Rigidbody shot = Shot(name);
		Explosion boom = shot.gameObject.AddComponent<Explosion>();
		// Anything within 5 units takes 40 damage.
		boom.radius = 5;
		// Enough to push a body of mass 100 a few metres.
		boom.power = 50000;
		boom.TheDamage = 40;
		boom.explosionPrefab = Thing("Explosion", true);
		return shot;
	}

	// ---- enemies ----

	// A timer of the tree's: runs node at most once every so many seconds while when holds; the
	// tick goes on either way.
	static RAINAction Every(float seconds, string clock, RAINAction node, Func<AI, bool> when = null)
	{
		// The clock is kept in working memory as the next time node may run. With seconds 1.5 and
		// a first tick at time 10 (no item yet), node runs and 11.5 is stored; a tick at 11 skips,
		// and one at 11.5 runs again. When when is false the clock is left as it is, so node runs
		// on the first tick that when holds. Node's own result is ignored, and each timer in one
		// AI needs its own clock name.
		return new Expression(ai =>
		{
			object next = ai.WorkingMemory.GetItem(clock);
			if ((next == null || Time.time >= (float)next) && (when == null || when(ai)))
			{
				ai.WorkingMemory.SetItem<float>(clock, Time.time + seconds);
				node.Execute(ai);
			}
			return ActionResult.SUCCESS;
		});
	}

	static float Distance(AI ai, string item)
	{
		// A missing item, or one that is not a GameObject, gives infinity, so comparisons such as
		// "< 3" come out false.
		GameObject g = ai.WorkingMemory.GetItem(item) as GameObject;
		return g == null ? float.PositiveInfinity : Vector3.Distance(g.transform.position, ai.Body.transform.position);
	}

	static GameObject Enemy(string name, bool shooter, int level)
	{
		// The rig's object comes first, so the rig thinks before the body's Update in a frame.
		GameObject rigObject = Obj("AI");
		GameObject body = Obj(name);
		body.tag = "Enemy";
		// The rig object is a child of the body.
		rigObject.transform.parent = body.transform;
		Enemy enemy = body.AddComponent<Enemy>();
		enemy.stunIcon = Tex("Stun Icon");
		enemy.dotsIcon = Tex("Poison Icon");
		enemy.confusedIcon = Tex("Confused Icon");
		Rigidbody r = Body(body, false);
		// A mass of 100 is the figure the blast power is set against.
		r.mass = 100;
		r.drag = 2;
		// The box is 1×2×1 with its centre at y 1, so it spans y 0 to 2 above the body's origin.
		Box(body, 1, false, 2).center = new Vector3(0, 1, 0);
		body.AddComponent<Animator>();
		body.AddComponent<Renderer>();
		AIRig rig = rigObject.AddComponent<AIRig>();
		rig.AI.WorkingMemory.SetItem<int>("playerMaxHealth", 100);
		rig.AI.WorkingMemory.SetItem<int>("myMaxHealth", 100);
		rig.AI.WorkingMemory.SetItem<int>("payloadMaxHealth", 200);
		// "empty" is a child object of the enemy's own body.
		rig.AI.WorkingMemory.SetItem<GameObject>("empty", Obj("empty", body));
		if (shooter)
		{
			GameObject turret = Obj("Turret", body, 0, 1.5f, 0.8f);
			enemyFire fire = turret.AddComponent<enemyFire>();
			GameObject stone = Thing("Enemy Stone");
			stone.tag = "EnemyBullet";
			stone.AddComponent<SphereCollider>().radius = 0.2f;
			fire.theBullet = Body(stone, false);
			stone.AddComponent<stoneBullet>().TheDamage = 5;
			if (level == 1)
			{
				// This step returns FAILURE when working memory holds no payload object;
				// DecideTarget is added after it.
				rig.AI.Behavior.Add(new Expression(ai => ai.WorkingMemory.GetItem("payload") as GameObject != null ? ActionResult.SUCCESS : ActionResult.FAILURE));
				rig.AI.Behavior.Add(new DecideTarget());
			}
			// varTarget is 2 for the payload and 1 for the player, as enemyFire reads it.
			rig.AI.Behavior.Add(new Expression(ai =>
			{
				GameObject t = ai.WorkingMemory.GetItem("shootingTarget") as GameObject;
				ai.WorkingMemory.SetItem<int>("varTarget", t != null && t.CompareTag("Payload") ? 2 : 1);
				return ActionResult.SUCCESS;
			}));
			rig.AI.Behavior.Add(new DeathScript());
			// The shooter fires at most once every 1.5 seconds.
			rig.AI.Behavior.Add(Every(1.5f, "fireClock", new AiFiring()));
			// On level 1 a shooter heads for the target it has chosen; elsewhere it heads for the
			// player. It stops within 12 units.
			rig.AI.Motor.MoveTarget = level == 1 ? "shootingTarget" : "player";
			rig.AI.Motor.CloseEnoughDistance = 12;
		}
		else
		{
			body.AddComponent<axeDamage>().axeSlash = Clip("Axe Slash");
			rig.AI.Behavior.Add(new checkCloseEnough());
			rig.AI.Behavior.Add(new DeathScript());
			// The axe swings at most every 2 seconds, when the player is within 3 units or
			// varNearPayload is the payload object. The == here compares the two references, since
			// both sides are typed object.
			rig.AI.Behavior.Add(Every(2, "axeClock", new attackanimation(), ai =>
				Distance(ai, "player") < 3 || (ai.WorkingMemory.GetItem("payload") as GameObject != null && ai.WorkingMemory.GetItem("varNearPayload") == ai.WorkingMemory.GetItem("payload"))));
			rig.AI.Motor.MoveTarget = "player";
		}
		return Engine.Prefab(body);
	}

	// ---- stage parts ----

	static GameObject Payload(Camera fps, Camera tps)
	{
		// The route has five waypoints along x 0, at z 10, 30, 50, 70 and 90. It is registered
		// with the navigation manager as "PayloadRoute".
		WaypointSet route = new WaypointSet();
		route.Name = "PayloadRoute";
		for (int z = 10; z <= 90; z += 20)
			route.Waypoints.Add(new Waypoint(new Vector3(0, 0, z)));
		NavigationManager.Instance.Register(route);
		GameObject house = Obj("co_Farmhouse", null, 0, 0, 100);
		// The house trigger is 10 wide, so centred at z 100 it spans z 95 to 105.
		Box(house, 10, true);
		house.AddComponent<Renderer>();
		GameObject fire = Hidden("Farm Fire", null);
		fire.transform.position = house.transform.position;

		// The payload starts at z 12, just past the route's first waypoint.
		GameObject payload = Obj("Payload", null, 0, 1, 12);
		payload.tag = "Payload";
		Box(payload, 2, false);
		Body(payload, true);
		payload.AddComponent<Renderer>();
		payloadHealth health = payload.AddComponent<payloadHealth>();
		health.truck = Tex("Truck Icon");
		health.explosionPrefab = Thing("Explosion", true);
		health.sound = Clip("Explosion Sound");
		health.payloadDefense = Clip("Defend The Payload");
		health.destination = house.transform;
		health.deadTruck = Thing("Dead Truck");
		health.deadTruck.AddComponent<showLose>();
		health.tpsCamera = tps;
		health.fpsCamera = fps;
		PayloadWin win = payload.AddComponent<PayloadWin>();
		win.farmFire = fire;
		// The win effect shares its explosion template and sound with payloadHealth.
		win.explosionPrefab = health.explosionPrefab;
		win.sound = health.sound;
		return payload;
	}

	static GameObject CaptureTheFlag()
	{
		// The flag sits at z 40 and the base at z -30. The flag is returned so the arrows point at
		// it.
		GameObject flag = Obj("Detonator", null, 0, 1, 40);
		flag.tag = "Detonator";
		Box(flag, 1, true);
		flag.AddComponent<Renderer>();
		GameObject home = Obj("ctfBase", null, 0, 1, -30);
		home.tag = "ctfBase";
		Box(home, 4, true);
		// This lookup by path needs the player already built, which Stage ensures.
		Inventory inventory = GameObject.Find("/First Person Controller/Inventory").GetComponent<Inventory>();
		inventory.detonator = Hidden("Detonator Held", inventory.gameObject);
		inventory.signalSet = Hidden("Signal", inventory.gameObject);
		return flag;
	}

	static GameObject Boss(GameObject canvas, GameObject player, AnimalManager animals, SurvivalPlayerCheck check)
	{
		canvas.AddComponent<bossWin>().happyMusic = Clip("Victory");
		GameObject ost = Obj("OST");
		ost.AddComponent<AudioSource>().Play();
		GameObject wall = Obj("Arena Wall", null, 0, 2, 60);
		// An 8-high, 30-wide wall stands at z 60, between the start and the boss at z 80.
		wall.AddComponent<BoxCollider>().size = new Vector3(30, 8, 1);

		GameObject boss = Obj("Bossman", null, 0, 0, 80);
		boss.tag = "Enemy";
		// Turned 180 degrees, the boss faces toward -z, where the player starts.
		boss.transform.rotation = Quaternion.Euler(0, 180, 0);
		Body(boss, true);
		boss.AddComponent<Animator>();
		boss.AddComponent<BossAnimator>();
		BossAI ai = boss.AddComponent<BossAI>();
		ai.bossModel = Obj("Model", boss);
		ai.bossModel.AddComponent<Renderer>();
		GameObject hitbox = Obj("Hitbox", boss);
		hitbox.tag = "Enemy";
		hitbox.AddComponent<DamageTaker>();
		// The hitbox is 3×4×3 with its centre at y 2, so it spans y 0 to 4. It is tagged Enemy
		// like the boss.
		Box(hitbox, 3, false, 4).center = new Vector3(0, 2, 0);
		Body(hitbox, true);
		GameObject display = GameObject.Find("/First Person Controller/Display");
		display.GetComponent<DDisplay>().boss = boss;

		ai.laser = Obj("laser", boss, 0, 3, 1.5f);
		laserCharging laser = ai.laser.AddComponent<laserCharging>();
		// The laser component starts disabled.
		laser.enabled = false;
		laser.runningTime = 6;
		laser.laserDamage = 5;
		laser.player = player;
		laser.damageDisplay = display;
		laser.chargingTemplate = Thing("Laser Charge", true);
		laser.dischargeTemplate = Thing("Laser Discharge", true);
		laser.laserTemplate = Thing("Laser Beam");
		laser.laserTemplate.AddComponent<VolumetricLines.VolumetricLineBehavior>();
		laser.laserEffectTemplate = Thing("Laser Spark", true);

		ai.maxHealth = 3000;
		ai.maxAngularSpeed = 3;
		ai.maxMoveSpeed = 4;
		ai.player = player;
		ai.damageDisplay = display;
		ai.meleeDamage = 10;
		ai.ramSpeed = 15;
		ai.ramDamage = 20;
		ai.playerEscaped = check;
		ai.animalManager = animals.gameObject;
		ai.OST = ost;
		ai.deathTemplate = Thing("Boss Death", true);
		ai.stoneBlockOff = Thing("Stone Block");
		ai.stoneBlockOff.AddComponent<BoxCollider>().size = new Vector3(10, 8, 1);
		ai.smokeTemplate = Thing("Rage Smoke", true);
		ai.backBurnerTemplate = Thing("Back Burner");
		ai.backBurnerTemplate.AddComponent<ParticleEmitter>();
		ai.bossHealthTex = Tex("Boss Health");
		ai.bossEmptyHealthTex = Tex("Boss Health Empty");
		// Each name must be a public AudioClip field of BossAI; it gets a clip of the same name.
		foreach (string clip in new[] { "deathSound", "slashSound", "ramForwardSound", "laserChargingSound", "laserShootSound" })
			typeof(BossAI).GetField(clip).SetValue(ai, Clip(clip));
		GameObject missile = Thing("Missile");
		missile.AddComponent<SphereCollider>().isTrigger = true;
		Body(missile, true);
		Missle m = missile.AddComponent<Missle>();
		m.speed = 12;
		m.TheDamage = 10;
		m.smokeTrail = Thing("Smoke Trail", true);
		m.explosion = Thing("Explosion", true);
		ai.theBullet = missile;
		return boss;
	}

	// Arrows in front of each camera point the way; switchCam or switchCTF shows the one for the
	// camera in use.
	static void Arrows(int level, GameObject player, Camera fps, Camera tps, GameObject target)
	{
		// The first person arrow is 1 ahead of its camera, the third person arrow 2 ahead.
		GameObject[] arrows = { Obj("Arrow", fps.gameObject, 0, 0.3f, 1), Obj("Arrow", tps.gameObject, 0, 0.3f, 2) };
		foreach (GameObject arrow in arrows)
		{
			arrowPoint point = arrow.AddComponent<arrowPoint>();
			if (level == 2)
			{
				point.wp1 = target;
				// On level 2 the base is found by path, so CaptureTheFlag must already have built
				// ctfBase.
				point.@base = GameObject.Find("/ctfBase").transform;
			}
			else
				point.destination = target;
		}
		if (level == 2)
		{
			switchCTF ctf = player.AddComponent<switchCTF>();
			ctf.fpsCamera = fps;
			ctf.tpsCamera = tps;
			ctf.fpsArrow = arrows[0];
			ctf.tpsArrow = arrows[1];
			// Level 2 returns here, so only one camera switcher is ever added to the player.
			return;
		}
		switchCam cam = player.AddComponent<switchCam>();
		cam.fpsCamera = fps;
		cam.tpsCamera = tps;
		cam.fpsArrow = arrows[0];
		cam.tpsArrow = arrows[1];
		// Here target is dereferenced, so it must not be null on levels 1 and 3.
		cam.destination = target.transform;
	}

	// ---- level 6: the workshop ----

	static void Workshop()
	{
		// The workshop shares only the canvas with the stages. Its player has movement but no
		// health, inventory or cameras.
		Canvas();
		GameObject toaster = Obj("USArmyToaster", null, 0, 1, 5);
		toaster.AddComponent<Renderer>();
		USArmyToaster power = toaster.AddComponent<USArmyToaster>();
		power.handle = Obj("handle", toaster, 0.5f, 0.4f, 0);
		// The handle travels from y 0.4, where it is placed, down to 0.1. The antenna travels from
		// 0.2, where it is placed, up to 0.8.
		power.handleStartPosition = 0.4f;
		power.handleStopPosition = 0.1f;
		power.antenna = Obj("antenna", toaster, -0.5f, 0.2f, 0);
		power.antennaStartPosition = 0.2f;
		power.antennaStopPosition = 0.8f;
		power.grill = Obj("grill", toaster);
		power.grill.AddComponent<Renderer>();
		power.grillColor1 = new Color(0, 0, 0);
		power.grillColor2 = new Color(1, 0.4f, 0);
		Box(power.grill, 0.6f, true);
		Eject eject = power.grill.AddComponent<Eject>();
		eject.EjectPower = 300;
		eject.toastBurnTex = new[] { Tex("Toast"), Tex("Toast Golden"), Tex("Toast Burnt") };
		eject.burnSmoke = Obj("Burn Smoke", power.grill).AddComponent<ParticleEmitter>();
		eject.burnSmoke.emit = false;

		GameObject slot = Obj("Toast Slot", null, 0, 1, 5);
		GameObject toast = Obj("Toast", null, 0, 1, 5);
		toast.AddComponent<Renderer>();
		Box(toast, 0.3f, false);
		Body(toast, false).drag = 5;
		// The toast starts at the slot's position.
		toast.AddComponent<Toast>().initPosition = slot.transform;

		GameObject turntable = Obj("Turntable", null, 0, 0, 5);
		Gaffer_MilitaryToaster gaffer = turntable.AddComponent<Gaffer_MilitaryToaster>();
		gaffer.Cam = Obj("Cam", turntable, 0, 1, -3).AddComponent<Camera>();
		gaffer.target = toaster.transform;
		gaffer.turntable = true;
		gaffer.turnSpeed = 30;

		GameObject player = Obj("Player", null, 0, 1, -10);
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<CharacterMotor>();
		Box(Obj("Step ladder", null, 5, 2, -10), 2, true, 4).gameObject.AddComponent<Step>();

		GameObject patrol = Obj("Patrol Enemy", null, 0, 0, 10);
		patrol.AddComponent<NavMeshAgent>();
		Body(patrol, true);
		Box(patrol, 1, false);
		patrol.AddComponent<EnemyOs>();
		GameObject dummy = Obj("Target Enemy", null, -6, 0, 10);
		dummy.AddComponent<NavMeshAgent>();
		Body(dummy, true);
		Box(dummy, 1, false);
		dummy.AddComponent<EnemyHealth>();

		GameObject rigObject = Obj("AI");
		GameObject sample = Obj("Sample Enemy");
		rigObject.transform.parent = sample.transform;
		sample.AddComponent<SampleEnemy>();
		AIRig rig = rigObject.AddComponent<AIRig>();
		// Each tick copies whatever working memory holds under "player" into "target".
		rig.AI.Behavior.Add(new Expression(ai =>
		{
			ai.WorkingMemory.SetItem<object>("target", ai.WorkingMemory.GetItem("player"));
			return ActionResult.SUCCESS;
		}));
		// DogTracking runs at most once a second, and the motor follows varMoveTo.
		rig.AI.Behavior.Add(Every(1, "pathClock", new DogTracking()));
		rig.AI.Motor.MoveTarget = "varMoveTo";
		SampleSpawner spawner = Obj("SampleSpawner").AddComponent<SampleSpawner>();
		// The spawner is given the template of the sample enemy, not a live copy.
		spawner.enemy = Engine.Prefab(sample);
		spawner.player = player;

		GameObject pellet = Thing("Pellet");
		pellet.AddComponent<SphereCollider>().enabled = false;
		pellet.AddComponent<ignoreCollision>();
		// Vector3 is a struct, so the pellet keeps the player's start point, (0,1,-10), rather
		// than following the player.
		pellet.AddComponent<moveTowardsPlayer>().target = player.transform.position;
		Dispense dispense = Obj("Dispenser", null, 0, 1, 30).AddComponent<Dispense>();
		dispense.dispenser = pellet.transform;
		dispense.destination = player.transform;

		// The shield maker is given the player's transform, a Bubble template and a pop sound,
		// with its own AudioSource.
		CreateShield shield = Obj("Shield Maker").AddComponent<CreateShield>();
		shield.gameObject.AddComponent<AudioSource>();
		shield.player = player.transform;
		shield.bubbleShield = Thing("Bubble");
		shield.bubbleSound = Clip("Bubble Pop");
	}
}
