using StandIn;
using UnityEngine;
using Xunit;

public class BossTests
{
	private const string BossPath = "Boss(Clone)";

	/// <summary>
	/// A start after the tutorial and the story (whose briefings pause the game), on the first
	/// level's last stage, with the stages' other enemies dead: the hero enters it 8 to 10 units from
	/// the boss.
	/// </summary>
	private static Play AtTheBoss()
	{
		// The boss picks its super attacks at random; seeded, its first two are kicks.
		Random.InitState(1);
		Play play = Play.Returning(("StoryEpisode", 99));
		play.Run("wait 0.5", "tap HUD/LevelsButton", "tap Menu/WindowSelectLevel/Buttons/Level1", "wait 0.5");
		KillMinions();
		Hero().transform.position = new Vector3(-40f, 0f, 48f);
		play.Run("wait 0.1");
		KillMinions();
		return play;
	}

	private static GameObject Hero()
	{
		return GameObject.FindGameObjectWithTag("Player");
	}

	private static GameObject Boss()
	{
		return Host.Find(BossPath);
	}

	private static void KillMinions()
	{
		foreach (CharLife life in Object.FindObjectsOfType<CharLife>())
		{
			if (!life.CompareTag("Player") && !life.CompareTag("Boss") && life.currentHealth > 0f)
			{
				life.TakeDamage(life.MaxHealth * 10f, Hero(), 0f, 0f);
			}
		}
	}

	/// <summary>
	/// Runs the game until the object at the path shows, for at most 30 seconds.
	/// </summary>
	private static void WaitFor(Play play, string path)
	{
		for (int i = 0; i < 300 && Host.Find(path) == null; i++)
		{
			play.Run("wait 0.1");
		}
		Assert.NotNull(Host.Find(path));
	}

	/// <summary>
	/// Runs the game until the boss starts a super attack (it logs it), for at most 30 seconds.
	/// </summary>
	private static void WaitForSuperAttack(Play play)
	{
		for (int i = 0; i < 300; i++)
		{
			if (play.Run("wait 0.1").Contains("Attack super"))
			{
				return;
			}
		}
		Assert.Fail("no super attack");
	}

	[Fact]
	public void BossHitsSuperAttacksIsCounteredOrHurtsIsWornDownAndItsDeathEndsTheLevel()
	{
		using (Play play = AtTheBoss())
		{
			CharLife hero = Hero().GetComponent<CharLife>();
			CharLife boss = Boss().GetComponent<CharLife>();
			play.Run("wait 4");
			Assert.InRange(Vector3.Distance(hero.transform.position, boss.transform.position), 1f, 2f);
			play.Run("send " + BossPath + " OnShortHitFromAnimation");
			Assert.Equal(90f, hero.currentHealth);

			WaitForSuperAttack(play);
			string shown = play.Run("tap HUD/BossMoves/KickCounter", "send " + BossPath + " OnAnimationEventSuperDamageFromBossHand", "show " + BossPath);
			Assert.Contains("[knocked down] [health 80/100]", shown);
			Assert.Equal(90f, hero.currentHealth);
			Assert.Null(Host.Find("HUD/BossMoves/KickCounter"));

			WaitForSuperAttack(play);
			Assert.NotNull(Host.Find("HUD/BossMoves/KickCounter"));
			play.Run("send " + BossPath + " OnAnimationEventSuperDamageFromBossHand");
			Assert.Equal(70f, hero.currentHealth);
			Assert.Null(Host.Find("HUD/BossMoves/KickCounter"));

			play.Run("wait 1.5");
			Hero().transform.LookAt(Boss().transform);
			play.Run("press Fire1", "release Fire1", "send Hero OnEndAnimationAttack");
			Assert.True(boss.currentHealth < 80f);

			boss.TakeDamage(boss.MaxHealth, Hero(), 0f, 0f);
			play.Run("wait 3.5");
			Assert.NotNull(Host.Find("HUD/WindowEndLevel/Window"));
			Assert.Equal(0f, Time.timeScale);
		}
	}

	[Theory]
	[InlineData(AICharacterBoss.DebugMode.blocking, "KickCounter", "ShockWaveCounter")]
	[InlineData(AICharacterBoss.DebugMode.explosingJump, "ShockWaveCounter", "KickCounter")]
	public void CounterButtonMatchesTheMove(AICharacterBoss.DebugMode move, string shown, string hidden)
	{
		using (Play play = AtTheBoss())
		{
			Boss().GetComponent<AICharacterBoss>().debugMode = move;
			WaitFor(play, "HUD/BossMoves/" + shown);
			Assert.Null(Host.Find("HUD/BossMoves/" + hidden));
		}
	}

	[Fact]
	public void ShockWaveHurtsTheHeroNearUnlessCountered()
	{
		using (Play play = AtTheBoss())
		{
			CharLife hero = Hero().GetComponent<CharLife>();
			Boss().GetComponent<AICharacterBoss>().debugMode = AICharacterBoss.DebugMode.explosingKick;
			WaitForSuperAttack(play);
			play.Run("tap HUD/BossMoves/ShockWaveCounter", "send " + BossPath + " OnAnimationEventSuperDamageFromBossExplosion");
			Assert.Equal(100f, hero.currentHealth);

			WaitForSuperAttack(play);
			Assert.NotNull(Host.Find("HUD/BossMoves/ShockWaveCounter"));
			play.Run("send " + BossPath + " OnAnimationEventSuperDamageFromBossExplosion");
			Assert.Equal(90f, hero.currentHealth);
			Assert.Null(Host.Find("HUD/BossMoves/ShockWaveCounter"));
		}
	}

	[Fact]
	public void OnlyTheBossDeathOpensTheWayOnAndTheEndOfLevelWindow()
	{
		using (Play play = AtTheBoss())
		{
			// The stages' other enemies died as the hero came.
			play.Run("wait 3.5");
			Assert.Null(Host.Find("HUD/WindowEndLevel/Window"));
			Assert.Null(Host.Find("Levels/Level1/Stage2/PointNextStage"));

			Boss().GetComponent<CharLife>().TakeDamage(1000f, Hero(), 0f, 0f);
			Assert.NotNull(Host.Find("Levels/Level1/Stage2/PointNextStage"));
			play.Run("wait 3.5");
			Assert.NotNull(Host.Find("HUD/WindowEndLevel/Window"));
		}
	}

	/// <summary>
	/// Each super attack is one of the four moves at random: the right hand's kick and the jump come
	/// too.
	/// </summary>
	[Fact]
	public void BossPicksItsSuperAttacksAtRandom()
	{
		using (Play play = AtTheBoss())
		{
			Animator animator = Boss().GetComponent<Animator>();
			for (int i = 0; i < 4; i++)
			{
				WaitForSuperAttack(play);
				bool kick = Host.Find("HUD/BossMoves/KickCounter") != null;
				play.Run(kick ? "tap HUD/BossMoves/KickCounter" : "tap HUD/BossMoves/ShockWaveCounter",
					"send " + BossPath + (kick ? " OnAnimationEventSuperDamageFromBossHand" : " OnAnimationEventSuperDamageFromBossExplosion"));
			}
			Assert.True(animator.GetBool("Boss_AttackHandRight"));
			Assert.True(animator.GetBool("Boss_AttackJumpAttack"));
		}
	}

	/// <summary>
	/// Held up on its way by something that is no stage's wall, the boss gives up the chase.
	/// </summary>
	[Fact]
	public void BossStuckOnItsWayGivesUpTheChase()
	{
		using (Play play = AtTheBoss())
		{
			GameObject rock = new GameObject("Rock");
			rock.transform.position = new Vector3(Boss().transform.position.x, 0f, 51f);
			Inspector.Set(rock.AddComponent<BoxCollider>(), ("m_Center", new Vector3(0f, 1f, 0f)), ("m_Size", new Vector3(6f, 2f, 0.5f)));
			AICharacterBoss boss = Boss().GetComponent<AICharacterBoss>();
			play.Run("wait 0.2");
			for (int i = 0; i < 300 && boss.IsRunning(); i++)
			{
				play.Run("wait 0.1");
			}
			Assert.False(boss.IsRunning());
		}
	}

	[Fact]
	public void BossStopsAtAWall()
	{
		using (Play play = AtTheBoss())
		{
			GameObject wall = new GameObject("Wall");
			wall.transform.SetParent(Host.Find("Levels/Level1/Stage2").transform);
			wall.transform.position = new Vector3(Boss().transform.position.x, 0f, 54f);
			Inspector.Set(wall.AddComponent<BoxCollider>(), ("m_Center", new Vector3(0f, 1f, 0f)), ("m_Size", new Vector3(6f, 2f, 0.5f)));
			AICharacterBoss boss = Boss().GetComponent<AICharacterBoss>();
			play.Run("wait 0.2");
			Assert.True(boss.IsRunning());

			play.Run("wait 3");
			Assert.False(boss.IsRunning());
			Assert.InRange(boss.transform.position.z, 54f, 55.5f);
		}
	}
}
