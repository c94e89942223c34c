// The host's part: builds the arena scene in code from src/'s scripts, with blank placeholders for
// art, and plays the frames with the animation events that the clips would send.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Arena
{
	static Dictionary<string, string> animationEvents = new Dictionary<string, string> { { "Punch", "GiveDamage" }, { "Grapple", "Grappling" }, { "Throw", "Throw" }, { "TakeDamage", "StopTakeDamageAnim" } };
	static HashSet<(Animator, string)> raised = new HashSet<(Animator, string)>();

	public static void Build()
	{
		Engine.Reset();
		raised.Clear();
		var controller = Make("GameController").AddComponent<GameController>();
		controller.textCountdown = Make("Countdown").AddComponent<Text>();
		controller.startGameSound = new AudioClip { name = "start" };
		controller.fragToWin = 2;
		controller.countdown = controller.countdownMax = 3;
		// qController is a private serialized field, so it is set by reflection. If the name does
		// not match a field exactly, GetField gives null and SetValue throws a
		// NullReferenceException.
		Serialize(controller, "qController", Make("QuestController").AddComponent<QuestController>());
		// BestTimeCounter finds GameController with GetComponent when it wakes, so it has to sit
		// on the controller's own object.
		controller.gameObject.AddComponent<BestTimeCounter>();
		var menu = Make("GameMenu").AddComponent<GameMenu>();
		menu.winPanel = Make("WinPanel");
		menu.losePanel = Make("LosePanel");
		// Both panels start hidden. State reports a panel only once GameMenu.OnEnd has made it
		// active.
		menu.winPanel.SetActive(false);
		menu.losePanel.SetActive(false);
		// SoundPlayer looks for the AudioSource on its own object when it wakes. Awake runs at the
		// next Engine.Step, so both components are in place by then.
		Make("SoundPlayer").AddComponent<AudioSource>().gameObject.AddComponent<SoundPlayer>();
		var panel = Make("CharPanel").AddComponent<CharPanel>();
		panel.textXP = panel.gameObject.AddComponent<Text>();
		Make("Camera", null, 0, 5, -8).AddComponent<Camera>();

		// The player is on layer 8 as fighter number 0. Its damage mask 1 << 9 | 1 << 11 = 512 +
		// 2048 = 2560 selects layers 9 and 11, which Enemy and QuestEnemy get below, so its
		// punches can reach both.
		var player = Fighter("Player", 8, 0, 0, 0, 1 << 9 | 1 << 11);
		player.AddComponent<CharController>();
		player.GetComponent<CharStat>().playerChar = player.GetComponent<Punching>().playerChar = true;
		// The throw button exists from the start but stays hidden.
		var buttonThrow = player.GetComponent<GrappleThrow>().buttonThrow = Make("ButtonThrow");
		buttonThrow.SetActive(false);
		var colors = player.AddComponent<ColorChanger>();
		// Each part gets its own Renderer and its own new Red, Green, Blue array (indexes 0 to 2),
		// because Materials builds fresh ones on every call.
		colors.colorChange = new[] { Part("Body", player).AddComponent<ColorChange>(), Part("Head", player).AddComponent<ColorChange>() };
		foreach(var part in colors.colorChange) {part.myMaterial = Materials();}

		// Computer places this body at z 4, turned toward the player. Its number 1 also becomes
		// its aiColor.
		Computer("Enemy", 9, 1, -1, player);
		var questEnemy = Computer("QuestEnemy", 11, 2, 1, player);
		questEnemy.AddComponent<QuestEnemyStat>();
		questEnemy.AddComponent<QuestInputDamage>();

		// The spawner stands at (0.5, 0, 1.2). Its own transform is the point items are placed
		// from.
		var spawner = Make("BallSpawner", null, 0.5f, 0, 1.2f).AddComponent<ItemLoader>();
		spawner.weapon = spawner.ball = true;
		spawner.nameItemGroup = "Weapon";
		spawner.pointForObject = spawner.transform;
		var ball = Ball("Ball", false);
		// The plain ball prefab fills two of the three entries, and the quest ball the third. Both
		// are prefabs, kept out of the scene.
		spawner.itemObject = new[] { ball, ball, Ball("QuestBall", true) };
		// An empty object that carries only its position (0, 0, 3).
		Make("BallStartPosition", null, 0, 0, 3);
		// The box is 40 × 2 × 40 and centred at y -5, so it spans y -6 to -4. As a trigger, it
		// makes Engine send OnTriggerEnter when another collider first reaches into it.
		var fall = Make("FallingArea", null, 0, -5, 0).AddComponent<BoxCollider>();
		fall.size = new Vector3(40, 2, 40);
		fall.isTrigger = true;
		fall.gameObject.AddComponent<FallingArea>();
	}

	/// <summary>
	/// The parent is set before the local position, so x, y, z are relative to the parent. With no
	/// parent they are world coordinates.
	/// </summary>
	static GameObject Make(string _name, Transform _parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(_name);
		made.transform.SetParent(_parent);
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static GameObject Part(string _name, GameObject _fighter)
	{
		// The Renderer is what ColorChange.ChangeMaterial finds with GetComponent on the same
		// object.
		var part = Make(_name, _fighter.transform);
		part.AddComponent<Renderer>();
		return part;
	}

	static Material[] Materials() => new[] { new Material { name = "Red" }, new Material { name = "Green" }, new Material { name = "Blue" } };

	// What the inspector sets in a private serialized field.
	static void Serialize(object _target, string _field, object _value)
	{
		// GetField with Instance | NonPublic finds only fields declared on the target's own
		// runtime type, not private fields of its base classes.
		_target.GetType().GetField(_field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(_target, _value);
	}

	static GameObject Fighter(string _name, int _layer, int _number, float x, float z, int _damageMask)
	{
		// Every fighter is built with y 0. The Animator added here is what Play scans for
		// animation events.
		var body = Make(_name, null, x, 0, z);
		body.layer = _layer;
		body.AddComponent<Animator>();
		body.AddComponent<SphereCollider>();
		body.AddComponent<Rigidbody>();
		// The Hips child has its own smaller collider and body, and it becomes CharStat.bodyPart.
		var hips = Make("Hips", body.transform);
		hips.AddComponent<SphereCollider>().radius = 0.3f;
		hips.AddComponent<Rigidbody>();
		var stat = body.AddComponent<CharStat>();
		stat.fighterNumber = _number;
		stat.maxHP = 10;
		stat.staminaMax = 20;
		stat.speed = 1;
		stat.unconsciousMaxCD = 3;
		stat.bodyPart = hips.transform;
		body.AddComponent<PlayerMove>();
		var grapple = body.AddComponent<GrappleThrow>();
		grapple.grappleArmPoint = Make("Arm", body.transform, 0.3f, 0, 0.6f).transform;
		grapple.throwPoint = Make("ThrowPoint", body.transform, 0, 0, 1).transform;
		grapple.grappleRadius = 1;
		grapple.grappleMask = 10;
		var punching = body.AddComponent<Punching>();
		punching.damagePoint = Make("DamagePoint", body.transform, 0, 0, 0.8f).transform;
		punching.damageRadius = 1;
		punching.damageMask = _damageMask;
		punching.damageCurrent = 2;
		punching.damageSound = new AudioClip { name = "hit" };
		// Prefab removes the effect from the scene, so it serves only as a template for
		// Instantiate.
		punching.prefDamageEffect = Engine.Prefab(new GameObject("DamageEffect"));
		// animNumMax is private, so it is set the same way as qController.
		Serialize(punching, "animNumMax", 2);
		body.AddComponent<Blocking>();
		body.AddComponent<InputDamage>();
		var helmets = body.AddComponent<ItemLoader>();
		helmets.nameItemGroup = "Helmet";
		// Two helmet parts, both hidden at the start.
		helmets.itemObject = new[] { Part("Helmet", body), Part("Cap", body) };
		foreach(var helmet in helmets.itemObject) {helmet.SetActive(false);}
		// The UI sits 2 above the body. The stamina and HP bars are two separate Image components
		// on this one object.
		var ui = Make("UI", body.transform, 0, 2, 0);
		var bars = ui.AddComponent<CharUI>();
		bars.staminaBar = ui.AddComponent<Image>();
		bars.hpBar = ui.AddComponent<Image>();
		ui.AddComponent<LoockToCamera>();
		return body;
	}

	static GameObject Computer(string _name, int _layer, int _number, float x, GameObject _enemy)
	{
		// Computers start at z 4 with damage mask 1 << 8 = 256, which is the player's layer 8
		// only, so they cannot hit each other.
		var body = Fighter(_name, _layer, _number, x, 4, 1 << 8);
		body.transform.LookAt(_enemy.transform);
		body.GetComponent<CharStat>().takedXP = 50;
		// The Renderer and ColorChange go on the body itself, not on child parts as for the
		// player.
		body.AddComponent<Renderer>();
		body.AddComponent<ColorChange>().myMaterial = Materials();
		// The agent walks at 2 a second and stops 1.2 short of its destination on the ground
		// plane.
		var agent = body.AddComponent<NavMeshAgent>();
		agent.speed = 2;
		agent.stoppingDistance = 1.2f;
		var ai = body.AddComponent<ControlAI>();
		ai.enemyChar = new[] { _enemy };
		ai.attackMaxCD = 2;
		body.AddComponent<ItemForAI>().aiColor = _number;
		return body;
	}

	static GameObject Ball(string _name, bool _questWeapon)
	{
		var ball = Make(_name);
		// Layer 10 and the "Ball" tag are copied to every clone that Instantiate makes.
		ball.layer = 10;
		ball.tag = "Ball";
		ball.AddComponent<SphereCollider>().radius = 0.25f;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BallStat>();
		var weapon = ball.AddComponent<WeaponStat>();
		weapon.damage = 3;
		weapon.questWeapon = _questWeapon;
		return Engine.Prefab(ball);
	}

	// Frames at 60 a second; an Animator's Punch, Grapple, Throw or TakeDamage turning true sends its event once.
	public static void Play(float _seconds)
	{
		// The frame count is the rounded seconds × 60. For example, 0.5 s gives 30 frames, 0.01 s
		// gives round(0.6) = 1, and 0.008 s gives round(0.48) = 0, so nothing runs.
		for(int frame = 0; frame < (int)System.Math.Round(_seconds * 60); frame++)
		{
			Engine.Step(1 / 60f);
			// Events are checked after each Step, against the parameters that the frame's scripts
			// have just set.
			foreach(var animator in Object.FindObjectsOfType<Animator>())
			{
				foreach(var animationEvent in animationEvents)
				{
					bool now = animator.GetBool(animationEvent.Key);
					// A disabled animator sends nothing. Its true parameter is still recorded in
					// raised, though, so re-enabling it fires only after that parameter goes false
					// and then true again.
					if(now && animator.enabled && !raised.Contains((animator, animationEvent.Key))) {animator.gameObject.SendMessage(animationEvent.Value);}
					if(now) {raised.Add((animator, animationEvent.Key));}
					else raised.Remove((animator, animationEvent.Key));
				}
			}
		}
	}
}
