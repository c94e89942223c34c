/*
 * Runs xUnit tests that build a Unity arena with Arena.Build, advance it with Arena.Play, feed
 * input through CrossPlatformInputManager, and then check component state, PlayerPrefs and
 * captured console text. Every test runs on a fresh instance whose constructor sets up the arena.
 * Press, Release and Put each add one 1/60 s step, so the next assertion sees the effect. Parallel
 * runs are turned off because PlayerPrefs, Console.Out and name lookups through GameObject.Find
 * are process-wide.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Collects everything written to the console after the constructor redirects it. Count
	/// searches this text for markers such as "sound start".
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// The order matters: PlayerPrefs is cleared before Arena.Build, so saved choices from earlier
	/// tests can't affect this one. Console output is redirected only after the build, so anything
	/// printed during Build is not counted.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		Arena.Build();
		System.Console.SetOut(output);
	}

	/// <summary>
	/// Finds the object by its scene name. Get throws if no object has that name, because
	/// GameObject.Find then returns null.
	/// </summary>
	static T Get<T>(string _name) => GameObject.Find(_name).GetComponent<T>();
	/// <summary>
	/// Regex.Escape makes characters such as "!" match literally. The count covers all output since
	/// the constructor, so a second round's "sound start" gives 2.
	/// </summary>
	int Count(string _line) => Regex.Matches(output.ToString(), Regex.Escape(_line)).Count;

	/// <summary>
	/// The extra frame lets scripts that read input in their update see the button before the
	/// caller asserts anything.
	/// </summary>
	static void Press(string _button)
	{
		CrossPlatformInputManager.SetButtonDown(_button);
		Arena.Play(1 / 60f);
	}

	static void Release(string _button)
	{
		CrossPlatformInputManager.SetButtonUp(_button);
		Arena.Play(1 / 60f);
	}

	/// <summary>
	/// Moving the transform alone changes nothing until a frame runs, so the step lets contacts and
	/// fall checks react.
	/// </summary>
	static void Put(string _name, float x, float y, float z)
	{
		GameObject.Find(_name).transform.position = new Vector3(x, y, z);
		Arena.Play(1 / 60f);
	}

	/// <summary>
	/// Both the AI and the NavMeshAgent are disabled, so the fighter stays where Put places it and
	/// does not attack on its own.
	/// </summary>
	static void Freeze(string _name)
	{
		Get<ControlAI>(_name).enabled = false;
		Get<NavMeshAgent>(_name).enabled = false;
	}

	[Fact]
	public void CountdownEndsInGoWhichStartsEveryFighterWithOneSound()
	{
		var text = Get<GameController>("GameController").textCountdown;
		// The countdown shows "1" at 1.5 s. At 3.1 s (1.5 + 1.6) it shows "Go!", and by 4.6 s the
		// text is hidden.
		Arena.Play(1.5f);
		Assert.Equal("1", text.text);
		Assert.False(Get<CharController>("Player").startGame);
		Arena.Play(1.6f);
		Assert.Equal("Go!", text.text);
		Assert.True(Get<CharController>("Player").startGame && Get<ControlAI>("Enemy").startGame && Get<ControlAI>("QuestEnemy").startGame);
		Arena.Play(1.5f);
		Assert.False(text.gameObject.activeSelf);
		Assert.Equal(1, Count("sound start"));
	}

	[Fact]
	public void AxesAndJumpReachTheAnimatorInTheFightersFrame()
	{
		var animator = Get<Animator>("Player");
		CrossPlatformInputManager.SetAxis("Vertical", 1);
		// During the countdown the forward axis does not reach the animator, so Forward stays 0.
		Arena.Play(1);
		Assert.Equal(0, animator.GetFloat("Forward"));
		Arena.Play(2.5f);
		// Facing the player toward -x makes the Turn parameter read about π/2 after the next
		// second.
		GameObject.Find("Player").transform.LookAt(new Vector3(-1, 0, 0));
		Press("Jump");
		Assert.True(animator.GetBool("Jump"));
		Arena.Play(1);
		Assert.False(animator.GetBool("Jump"));
		Assert.Equal(System.Math.PI / 2, animator.GetFloat("Turn"), 2);
		Assert.Equal(0, animator.GetFloat("Forward"), 2);
	}

	[Fact]
	public void PunchesHurtFightersInReachAndRunTheCombo()
	{
		// 3.2 s is just past the 3.1 s mark where "Go!" starts the fighters. Many tests use it for
		// that reason.
		Arena.Play(3.2f);
		Freeze("Enemy");
		Freeze("QuestEnemy");
		Put("Enemy", 0, 0, 1.5f);
		var animator = Get<Animator>("Player");
		var enemy = Get<CharStat>("Enemy");
		Press("Fire1");
		Assert.True(animator.GetBool("Punch"));
		Assert.Equal(0, animator.GetInteger("PunchNum"));
		// One punch drops Enemy's stamina from 20 to 14, so the bar reads 14 / 20 = 0.7.
		// QuestEnemy is out of reach and keeps 20.
		Assert.Equal(14, enemy.staminaCurrent);
		Assert.Equal(7, enemy.curHP);
		Assert.Equal(0.7f, enemy.GetComponentInChildren<CharUI>().staminaBar.fillAmount, 3);
		Assert.Equal(20, Get<CharStat>("QuestEnemy").staminaCurrent);
		Assert.Equal(1, Count("sound hit"));
		Assert.NotNull(GameObject.Find("DamageEffect(Clone)"));
		Release("Fire1");
		Arena.Play(1);
		Assert.Null(GameObject.Find("DamageEffect(Clone)"));
		// Each further press moves PunchNum forward, and after 2 it wraps back to 0.
		foreach(int punchNum in new[] { 1, 2, 0 })
		{
			Press("Fire1");
			Assert.Equal(punchNum, animator.GetInteger("PunchNum"));
			Release("Fire1");
		}
	}

	[Fact]
	public void BlockingTakesHalfTheHitFromStaminaAndAllFromHealth()
	{
		Arena.Play(3.2f);
		Freeze("QuestEnemy");
		Press("Fire3");
		Put("Enemy", 0, 0, 1.3f);
		Arena.Play(0.5f);
		Assert.True(Get<Animator>("Player").GetBool("Block"));
		// The Enemy's hit takes the Player's stamina from 10 to 9 and its health from 10 to 8.
		Assert.Equal(9, Get<CharStat>("Player").staminaCurrent);
		Assert.Equal(8, Get<CharStat>("Player").curHP);
	}

	[Fact]
	public void GrabHoldsTheBallThrowLaunchesItAndKnockoutDropsIt()
	{
		Arena.Play(3.2f);
		var ball = Object.FindObjectOfType<BallStat>();
		// A second ball is placed at the same spot to check that a grab takes only one of them.
		var second = (Object.Instantiate(ball.gameObject, ball.transform.position, ball.transform.rotation) as GameObject).GetComponent<BallStat>();
		Press("Fire2");
		Arena.Play(1 / 60f);
		Assert.Same(Get<GrappleThrow>("Player").grappleArmPoint, ball.transform.parent);
		Assert.True(!second.grappled && second.transform.parent == null);
		Assert.True(ball.GetComponent<Rigidbody>().isKinematic && ball.GetComponent<Collider>().isTrigger);
		Assert.NotNull(GameObject.Find("ButtonThrow"));
		Press("Fire2");
		Assert.Null(ball.transform.parent);
		// A throw launches the ball forward at 10 along z from z = 1.
		Assert.Equal(10, ball.GetComponent<Rigidbody>().velocity.z, 3);
		Assert.Equal(1, ball.transform.position.z, 3);
		Assert.Null(GameObject.Find("ButtonThrow"));
		Arena.Play(1 / 60f);
		Press("Fire2");
		Assert.True(ball.grappled);
		// Damage equal to the Player's 10 stamina knocks it out, which must drop the held ball.
		Get<CharStat>("Player").TakeDamage(10, 0);
		Assert.False(ball.grappled);
		Assert.Null(ball.transform.parent);
	}

	[Fact]
	public void HeldWeaponsHurtOthersAndQuestWeaponsOnlyQuestEnemies()
	{
		Arena.Play(3.2f);
		Freeze("Enemy");
		Freeze("QuestEnemy");
		var weapon = Object.FindObjectOfType<WeaponStat>();
		var enemy = Get<CharStat>("Enemy");
		Press("Fire2");
		Arena.Play(0.05f);
		// While questWeapon is set, the weapon hurts QuestEnemy (20 to 17) but not Enemy.
		weapon.questWeapon = true;
		Put("Enemy", 0.3f, 0, 1.2f);
		Put("QuestEnemy", 0.3f, 0, 1.2f);
		Assert.Equal(20, enemy.staminaCurrent);
		Assert.Equal(17, Get<CharStat>("QuestEnemy").staminaCurrent);
		weapon.questWeapon = false;
		// Moving Enemy away and back gives the weapon a fresh approach after the flag changes.
		Put("Enemy", 0, 0, 5);
		Put("Enemy", 0.3f, 0, 1.2f);
		Assert.Equal(17, enemy.staminaCurrent);
		Assert.Equal(10, Get<CharStat>("Player").staminaCurrent);
		Put("Enemy", 0, 0, 5);
		// After the second Fire2 drops the weapon, bringing Enemy within 1.5 does no harm.
		Press("Fire2");
		Put("Enemy", 0, 0, 1.5f);
		Assert.Equal(17, enemy.staminaCurrent);
	}

	[Fact]
	public void KnockoutRunsTheTimerOnTheBarAndRecoversWithFullStamina()
	{
		Arena.Play(0.1f);
		var stat = Get<CharStat>("Player");
		var hips = stat.bodyPart.GetComponent<Collider>();
		stat.TakeDamage(10, 0);
		Assert.True(stat.uncondCheck && !stat.anim.enabled && !stat.mainCollider.enabled && hips.enabled && stat.mainRB.isKinematic);
		Arena.Play(2);
		Assert.True(stat.uncondCheck);
		// While knocked out, the stamina bar shows the remaining timer divided by 3.
		Assert.Equal(stat.unconsciousCurCD / 3, stat.GetComponentInChildren<CharUI>().staminaBar.fillAmount, 3);
		Arena.Play(0.9f);
		// Recovery comes within 2.9 s of the hit and refills stamina to 10.
		Assert.Equal(10, stat.staminaCurrent);
		Assert.True(!stat.uncondCheck && stat.anim.enabled && stat.mainCollider.enabled && !hips.enabled && !stat.mainRB.isKinematic);
	}

	[Fact]
	public void FragsEndTheRoundInAWin()
	{
		Arena.Play(3.2f);
		Get<CharStat>("Enemy").TakeDamage(0, 10);
		// Dropping Enemy below the floor completes the kill, giving one frag and a CharPanel
		// reading of "50".
		Put("Enemy", 2, -5, 0);
		Assert.Equal(1, Get<GameController>("GameController").fragCounter);
		Assert.Equal("50", Get<Text>("CharPanel").text);
		Assert.False(GameMenu.Instance.winPanel.activeSelf);
		// The QuestEnemy kill brings XP to 100, opens the win panel, saves a best time and sets
		// all four listed keys to 1.
		Get<CharStat>("QuestEnemy").TakeDamage(0, 10);
		Assert.Equal(1, Object.FindObjectOfType<QuestController>().questKills);
		Assert.Equal(100, PlayerPrefs.GetFloat("XP"));
		Assert.True(GameMenu.Instance.winPanel.activeSelf);
		Assert.True(PlayerPrefs.GetFloat("BestTime") > 0);
		Assert.All(new[] { "Junior", "Professional", "Star", "Champion" }, id => Assert.Equal(1, PlayerPrefs.GetInt(id)));
		Assert.False(Get<ControlAI>("Enemy").startGame || Get<ControlAI>("QuestEnemy").startGame);
		// A stored best time of 100 is replaced by the shorter time of this round.
		PlayerPrefs.SetFloat("BestTime", 100);
		Get<BestTimeCounter>("GameController").EndGame();
		Assert.True(PlayerPrefs.GetFloat("BestTime") < 1);
	}

	[Fact]
	public void LossThenReplayRunsANewRound()
	{
		Arena.Play(5);
		Get<CharStat>("Player").TakeDamage(0, 10);
		Assert.True(GameMenu.Instance.losePanel.activeSelf);
		// Replay hides the lose panel, restores health to 10 and starts a new countdown. That
		// round logs the second "sound start".
		GameObject.Find("GameMenu").SendMessage("Replay");
		Assert.False(GameMenu.Instance.losePanel.activeSelf);
		Assert.Equal(10, Get<CharStat>("Player").curHP);
		Arena.Play(1);
		Assert.Equal("2", Get<GameController>("GameController").textCountdown.text);
		Assert.False(Get<ControlAI>("Enemy").startGame);
		Arena.Play(2.1f);
		Assert.True(Get<ControlAI>("Enemy").startGame);
		Assert.Equal(2, Count("sound start"));
		Arena.Play(4.1f);
		Assert.True(Get<CharStat>("Player").curHP < 10);
	}

	[Fact]
	public void FallingKillsFightersButNotBalls()
	{
		Arena.Play(5);
		// A ball below the floor does not end the round, but a fighter there dies. The Player's
		// fall opens the lose panel.
		Put("Ball(Clone)", 0, -5, 0);
		Assert.False(GameMenu.Instance.losePanel.activeSelf);
		Put("Enemy", 2, -5, 0);
		Assert.True(Get<CharStat>("Enemy").deadCheck);
		Assert.Equal(1, Get<GameController>("GameController").fragCounter);
		Put("Player", -2, -5, 0);
		Assert.True(GameMenu.Instance.losePanel.activeSelf);
	}

	[Fact]
	public void ComputerFighterChasesFacesAndPunchesOnItsCooldown()
	{
		Arena.Play(3.2f);
		Freeze("QuestEnemy");
		var agent = Get<NavMeshAgent>("Enemy");
		var player = Get<CharStat>("Player");
		float start = agent.remainingDistance;
		// Turning Enemy away first shows that it still closes more than 0.9 of the distance in 0.5
		// s.
		agent.transform.LookAt(new Vector3(-5, 0, 4));
		Arena.Play(0.5f);
		Assert.True(agent.remainingDistance < start - 0.9f);
		Arena.Play(1.5f);
		// Enemy stops 1.2 away and faces the Player, so the dot product of the two directions in
		// the xz plane is 1.
		Assert.Equal(1.2f, agent.remainingDistance, 2);
		Vector3 toPlayer = (player.transform.position - agent.transform.position).normalized;
		Assert.Equal(1, toPlayer.x * agent.transform.forward.x + toPlayer.z * agent.transform.forward.z, 3);
		Assert.Equal(8, player.staminaCurrent);
		Arena.Play(1);
		// Stamina stays 8 for one more second and then drops to 6, showing the punch cooldown.
		Assert.Equal(8, player.staminaCurrent);
		Arena.Play(3);
		Assert.Equal(6, player.staminaCurrent);
		Get<CharStat>("Enemy").TakeDamage(20, 0);
		Vector3 knockedOut = agent.transform.position;
		Put("Player", 0, 0, -3);
		Arena.Play(0.5f);
		// A knocked-out Enemy does not follow the Player when the Player moves.
		Assert.Equal(knockedOut.z, agent.transform.position.z);
		Arena.Play(4.5f);
		Get<CharStat>("Enemy").TakeDamage(0, 10);
		float stamina = player.staminaCurrent;
		Arena.Play(5);
		// Once Enemy is dead, the Player's stamina stays the same.
		Assert.Equal(stamina, player.staminaCurrent);
	}

	[Fact]
	public void SavedChoicesDressTheFighters()
	{
		// These saved choices select the blue and red materials, the second helmet, and a
		// QuestBall as the weapon.
		PlayerPrefs.SetInt("PlayerColor", 2);
		PlayerPrefs.SetInt("Helmet", 1);
		PlayerPrefs.SetInt("Weapon", 2);
		Arena.Play(1 / 60f);
		var parts = Get<ColorChanger>("Player").colorChange;
		Assert.Equal("Blue", parts[0].GetComponent<Renderer>().material.name);
		Assert.Equal("Red", parts[1].GetComponent<Renderer>().material.name);
		var helmets = Get<ItemLoader>("Player").itemObject;
		Assert.True(!helmets[0].activeSelf && helmets[1].activeSelf);
		Assert.NotNull(GameObject.Find("QuestBall(Clone)"));
		Assert.Equal("Green", Get<Renderer>("Enemy").material.name);
		// Enemy takes its own look, green with exactly one helmet shown, regardless of the
		// Player's saved choices.
		Assert.Single(Get<ItemLoader>("Enemy").itemObject, helmet => helmet.activeSelf);
	}

	[Fact]
	public void OutOfRangeChoicesAndMissingKeysFallBack()
	{
		// A negative weapon choice falls back to a plain Ball, and aiColor 5 falls back to Red.
		PlayerPrefs.SetInt("Weapon", -3);
		Get<ItemForAI>("QuestEnemy").aiColor = 5;
		Arena.Play(1 / 60f);
		Assert.Equal("Ball(Clone)", Object.FindObjectsOfType<BallStat>().Single().gameObject.name);
		Assert.Equal("Red", Get<Renderer>("QuestEnemy").material.name);
		// XLocalization.Get returns the key itself when the key is not found.
		Assert.Equal("Missing", XLocalization.Get("Missing"));
	}

	[Fact]
	public void UpgradesChangeHealthSpeedAndPower()
	{
		Arena.Play(0.1f);
		var player = GameObject.Find("Player");
		var stat = player.GetComponent<CharStat>();
		player.SendMessage("HealthUp", 3f);
		// HealthUp(3) sets maximum and current health and stamina all to 40.
		Assert.True(stat.maxHP == 40 && stat.curHP == 40 && stat.staminaMax == 40 && stat.staminaCurrent == 40);
		player.SendMessage("SpeedUp", 4f);
		// SpeedUp and PowerUp set their values from the argument rather than adding to them.
		// SpeedUp(4) gives 3 and SpeedUp(1) gives 1, while PowerUp(2) gives 8 and PowerUp(0) gives
		// 4.
		Assert.Equal(3, stat.speed);
		player.SendMessage("SpeedUp", 1f);
		Assert.Equal(1, stat.speed);
		player.SendMessage("PowerUp", 2f);
		Assert.Equal(8, player.GetComponent<Punching>().damageCurrent);
		player.SendMessage("PowerUp", 0f);
		Assert.Equal(4, player.GetComponent<Punching>().damageCurrent);
	}

	[Fact]
	public void StartPositionsAndTheBillboard()
	{
		Arena.Play(3.2f);
		var ball = Object.FindObjectOfType<BallStat>();
		Press("Fire2");
		ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		// StartPosition frees the held ball, stops it, and puts it back at z = 3.
		ball.gameObject.SendMessage("StartPosition");
		Assert.True(!ball.grappled && ball.transform.parent == null && ball.GetComponent<Rigidbody>().velocity.magnitude == 0);
		Assert.Equal(3, ball.transform.position.z, 3);
		GameObject.Find("Player").SendMessage("StartPosition");
		// No start position is found for the Player, so StartPosition logs this message once.
		Assert.Equal(1, Count("Start position for Playernot found!"));
		// The UI faces -z, with forward.z below -0.99.
		Assert.True(GameObject.Find("UI").transform.forward.z < -0.99f);
	}
}
