using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class CombatTests
{
	/// <summary>
	/// Offline income for the given minutes away, counted as on a resume.
	/// </summary>
	static void CountOffline(Engine engine, int minutes)
	{
		engine.pdb.last_played_time = Misc.GetCurrentMinutes() - minutes;
		typeof(Engine).GetMethod("countingOffline", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, null);
	}

	/// <summary>
	/// One medal whose hit is the given damage (level 0 gives its base attack).
	/// </summary>
	static void GiveAttack(PlayerDatabase pdb, double_evrac damage)
	{
		Medal medal = new MedalDog();
		medal.attack = damage;
		pdb.ArrayMedal.Add(medal);
		pdb.CalculateNewAttack();
	}

	[Fact]
	public void StepsLeadToTheBossThenTheNextStageWithItsUnlocks()
	{
		using GameHost game = GameHost.FirstFrame();
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		double_evrac first = pdb.getEnemyHP();
		for (int step = 2; step <= 10; step++)
		{
			double_evrac before = pdb.getEnemyHP();
			pdb.ProgressMiniStage(engine);
			Assert.Equal(step, pdb.playerCurrentMiniStage);
			Assert.True(pdb.getEnemyHP() > before);
			Assert.True(pdb.enemyHP == pdb.getEnemyHP());
		}
		// The boss has several times the HP of the step before it.
		pdb.playerCurrentMiniStage = 9;
		double_evrac step9 = pdb.getEnemyHP();
		pdb.playerCurrentMiniStage = 10;
		Assert.True(pdb.getEnemyHP() > step9 * 3);

		pdb.ProgressMiniStage(engine);
		Assert.Equal(2, pdb.playerCurrentStage);
		Assert.Equal(1, pdb.playerCurrentMiniStage);
		Assert.Equal(2, pdb.achievementHighestStage);
		Assert.True(pdb.getEnemyHP() > first);
		Assert.Equal(PlayerDatabase.enumLocation.Forest, pdb.playerLocation);

		// Onwards through whole stages: the location follows, the tabs unlock on their stage.
		while (pdb.playerCurrentStage < Tuning.levelReqJob)
		{
			Assert.Equal(pdb.playerCurrentStage >= Tuning.levelReqEquipmentSlot1, pdb.hasUnlockedEquipments);
			Assert.False(pdb.hasUnlockedJob);
			for (int i = 0; i < 10; i++)
			{
				pdb.ProgressMiniStage(engine);
			}
		}
		Assert.True(pdb.hasUnlockedJob);
		Assert.Equal(PlayerDatabase.enumLocation.OldTemple, pdb.playerLocation);
		Assert.Equal(pdb.playerCurrentStage, pdb.achievementHighestStage);
	}

	[Fact]
	public void OfflineGainsStagesAndGoldUpToABossItCannotBeatInTime()
	{
		using GameHost game = GameHost.FirstFrame();
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		GiveAttack(pdb, 50);
		CountOffline(engine, 60);

		Assert.True(pdb.playerCurrentStage > 1);
		Assert.True(pdb.playerGold > 0);
		// It stops short of a boss: on step 9 with auto progress off, as after losing to it.
		Assert.Equal(9, pdb.playerCurrentMiniStage);
		Assert.False(pdb.getAutoProgress());
		Assert.True(engine.popupOffline.gameObject.activeInHierarchy);
		Assert.True(engine.popupOffline.thisGoldReward == pdb.playerGold);
		Assert.Contains("60", engine.popupOffline.TextInfo.text);

		// A gap of no time gives nothing.
		double_evrac gold = pdb.playerGold;
		CountOffline(engine, 0);
		Assert.True(pdb.playerGold == gold);
	}

	[Fact]
	public void OfflineGoldBonusMultipliesTheGold()
	{
		double_evrac[] gold = new double_evrac[2];
		for (int i = 0; i < 2; i++)
		{
			using GameHost game = GameHost.FirstFrame();
			GiveAttack(game.Engine.pdb, 50);
			if (i == 1)
			{
				Guardian hestia = new Guardian(Guardian.EnumGuardianType.Hestia);
				hestia.level = 5;
				game.Engine.pdb.ArrayGuardian.Add(hestia);
			}
			CountOffline(game.Engine, 60);
			gold[i] = game.Engine.pdb.playerGold;
		}
		Assert.Equal(1.5, (gold[1] / gold[0])._Value, 6);
	}

	[Theory]
	[InlineData(5, 1)]
	[InlineData(4, 0)]
	public void OfflineBossOfEveryFifthStageDropsAMedalAsInPlay(int stage, int medals)
	{
		int chance = Tuning.chanceDropMedal;
		Tuning.chanceDropMedal = 100;
		try
		{
			using GameHost game = GameHost.FirstFrame();
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			pdb.playerCurrentStage = stage;
			pdb.playerCurrentMiniStage = 10;
			// Beats this boss in time, and the pool of one minute lasts for about one more stage.
			GiveAttack(pdb, pdb.getEnemyHP() / 45);
			CountOffline(engine, 1);

			Assert.Equal(stage + 1, pdb.playerCurrentStage);
			Assert.Equal(medals, pdb.playerMedalLoot);
		}
		finally
		{
			Tuning.chanceDropMedal = chance;
		}
	}

	[Fact]
	public void SaveAndLoadKeepTheGame()
	{
		using GameHost game = GameHost.FirstFrame();
		PlayerDatabase pdb = game.Engine.pdb;
		pdb.playerCurrentStage = 7;
		pdb.playerCurrentMiniStage = 4;
		pdb.playerGold = 123456;
		Medal cat = new MedalCat();
		cat.level = 12;
		pdb.ArrayMedal.Add(cat);
		pdb.CalculateNewAttack();
		game.Engine.bossManager.SaveGame(0);

		// A second start in the same folder.
		game.Restart();
		Host.Step();
		PlayerDatabase loaded = game.Engine.pdb;
		Assert.NotSame(pdb, loaded);
		Assert.Equal(7, loaded.playerCurrentStage);
		Assert.Equal(4, loaded.playerCurrentMiniStage);
		Assert.True(loaded.playerGold == 123456);
		Assert.Equal("Cat Medal", loaded.ArrayMedal[0].nama);
		Assert.Equal(12, loaded.ArrayMedal[0].level);
		Assert.True(loaded.getPlayerDamage() == pdb.getPlayerDamage());
		Assert.InRange(loaded.last_played_time, Misc.GetCurrentMinutes() - 1, Misc.GetCurrentMinutes());
		// Online Save is on in a new game, so the cloud stand-in has it too.
		Assert.True(File.Exists(Path.Combine(game.SaveFolder, "cloud", "save.banana")));
	}

	/// <summary>
	/// Losing to a boss, played in the example's scene: its timer ends, it runs away and the game
	/// is back on step 9 with auto progress off, the lose-boss tutorial and Fight Boss, which
	/// brings the boss again; Run gives it up.
	/// </summary>
	[Fact]
	public void ABossNotBeatenInTimeRunsAwayUntilFightBoss()
	{
		using GameHost game = new GameHost();
		game.Run("wait 1\nclick ButtonRight\nwait 1\ntap");
		PlayerDatabase pdb = game.Engine.pdb;
		// The first enemy's kill leads to the boss of stage 3, too strong for the Dog alone.
		pdb.playerCurrentStage = 3;
		pdb.playerCurrentMiniStage = 9;
		game.Run("wait 8");
		Assert.Equal("2", game.Text("Engine/TextGold"));
		Assert.Equal(10, pdb.playerCurrentMiniStage);
		Assert.True(game.Engine.selectedEnemyPrefab.thisMonster.isBoss);
		Assert.True(game.Find("ClockIcon").activeInHierarchy);

		game.Run("wait " + (pdb.getBossTimer() + 1));
		Assert.Equal(3, pdb.playerCurrentStage);
		Assert.Equal(9, pdb.playerCurrentMiniStage);
		Assert.False(pdb.getAutoProgress());
		Assert.False(game.Find("ClockIcon").activeInHierarchy);
		Assert.True(game.Find("ButtonFightBoss").activeInHierarchy);
		Assert.Equal(LanguageManager.GetStringUI("TutorialBossLose"), game.Text("PopupTutorial/TextTutorial"));

		game.Run("tap\nwait 1\ntap\nclick ButtonFightBoss\nwait 12");
		Assert.Equal(10, pdb.playerCurrentMiniStage);
		Assert.True(game.Find("ClockIcon").activeInHierarchy);
		game.Run("click ButtonRunBoss\nwait 1");
		Assert.Equal(9, pdb.playerCurrentMiniStage);
		Assert.False(pdb.getAutoProgress());
	}
}
