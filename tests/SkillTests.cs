using System;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class SkillTests : IDisposable
{
	readonly int criticalChance = Tuning.criticalChance;

	public void Dispose()
	{
		Tuning.criticalChance = criticalChance;
	}

	/// <summary>
	/// The game in play with these medals in the rows; the skill buttons shown as the use-skill
	/// tutorial shows them.
	/// </summary>
	static GameHost Started(params Medal[] medals)
	{
		GameHost game = GameHost.Playing();
		PlayerDatabase pdb = game.Engine.pdb;
		pdb.ArrayMedal.Clear();
		pdb.ArrayMedal.AddRange(medals);
		pdb.CalculateNewAttack();
		game.Engine.RefreshAllMedalPrefab();
		game.Engine.HolderSkill.SetActive(true);
		return game;
	}

	/// <summary>
	/// The enemy now fought, a normal one with HP enough not to die; without critical hits.
	/// </summary>
	static Monster Fight(GameHost game)
	{
		Tuning.criticalChance = 0;
		Monster monster = Enemy(game);
		monster.HP = 1000000000;
		monster.isTreasureChest = false;
		return monster;
	}

	static Monster Enemy(GameHost game)
	{
		while (game.Engine.selectedEnemyPrefab == null)
		{
			Host.Step();
		}
		return game.Engine.selectedEnemyPrefab.thisMonster;
	}

	static Medal AtLevel(Medal medal, int level)
	{
		medal.level = level;
		return medal;
	}

	static double Ratio(double_evrac a, double_evrac b)
	{
		return (a / b)._Value;
	}

	static double Hit(Engine engine, Monster monster)
	{
		double_evrac before = monster.HP;
		engine.DamageEnemy(false);
		return ((before - monster.HP) / engine.pdb.getPlayerDamage())._Value;
	}

	[Fact]
	public void TheFirstMedalItsSkillAndItsUpgradeFromTheirButtons()
	{
		using (GameHost game = new GameHost())
		{
			// The first tutorial gives the Dog; a tap starts the run, and the second enemy brings
			// the use-skill tutorial, which the first use closes.
			game.Run("wait 1\nclick ButtonRight\nwait 1\ntap\nwait 15");
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			Assert.Equal("Dog Medal", game.Text("Medal0/TextNama"));
			Assert.Equal("Tap the skill button to use your medal's active skill!", game.Text("PopupTutorial/TextTutorial"));
			game.Run("click ButtonSkill0");
			Assert.True(pdb.tutorial_use_skill);
			Assert.False(game.Find("PopupTutorial").activeInHierarchy);
			Assert.Equal(5f, engine.skillHeavyHit);

			// Not enough gold: nothing. With enough, the upgrade tutorial shows, and the upgrade
			// closes it and buys one level for its price.
			Medal dog = pdb.ArrayMedal[0];
			pdb.playerGold = 0;
			engine.AddGold(9);
			game.Run("click Medal0/ButtonUpgrade");
			Assert.Equal(0, dog.level);
			engine.AddGold(16);
			Assert.Equal("You have gold! Tap the upgrade button to level up your medal.", game.Text("PopupTutorial/TextTutorial"));
			game.Run("click Medal0/ButtonUpgrade");
			Assert.True(pdb.tutorial_upgrade);
			Assert.Equal(1, dog.level);
			Assert.True(pdb.playerGold == 15);
			Assert.Equal("ATK : 10", game.Text("Medal0/TextAttack"));

			// Each tier multiplies by 1.4, and every 50 displayed tiers doubles again: display 150
			// gives x8 where 149 gives x4, in attack and in the medal's status.
			Assert.Equal(1491.0 / 1490 * 1.4 * 2, Ratio(dog.getAttackAtLevel(pdb, 1490), dog.getAttackAtLevel(pdb, 1489)), 3);
			dog.level = 1490;
			game.Run("click Medal0/MedalIcon\nclick PopupMedalInfo/ToggleStatus");
			Assert.StartsWith("ATK x8\n", game.Text("PopupMedalInfo/TextStackBonus"));
		}
	}

	[Fact]
	public void UsingASkillStartsItsCooldownAndACoolingSkillDoesNothing()
	{
		using (GameHost game = Started(new MedalDog()))
		{
			Engine engine = game.Engine;
			Skill heavyHit = engine.pdb.ArrayMedal[0].medalSkill[0];
			Fight(game);
			game.Run("click ButtonSkill0");
			Assert.Equal(5f, engine.skillHeavyHit);
			Assert.Equal(30f, heavyHit.skillCooldown);
			Assert.Equal(1, engine.pdb.achievementUseSkills);
			Assert.Equal("Heavy Hit", game.Text("NumberManager/PrefabSkillText(Clone)"));
			Assert.Equal("30", game.Text("ButtonSkill0/TextCooldown"));

			engine.skillHeavyHit = 0;
			game.Run("wait 10\nclick ButtonSkill0");
			Assert.Equal(0f, engine.skillHeavyHit);
			Assert.Equal(1, engine.pdb.achievementUseSkills);
			Assert.Equal(20f, heavyHit.skillCooldown, 1);

			game.Run("wait 20.1\nclick ButtonSkill0");
			Assert.Equal(2, engine.pdb.achievementUseSkills);
			Assert.Equal(30f, heavyHit.skillCooldown);
		}
		// The levels of Chest Caller, Smelting and Double Salary cut their cooldown.
		Medal whale = new MedalWhale();
		whale.medalSkill[0].skillLevel = 3;
		Assert.Equal(270f, whale.getSkillActiveMaxCooldown(new PlayerDatabase()));
	}

	[Fact]
	public void BurstSkillsMultiplyTheNextHits()
	{
		using (GameHost game = Started(new MedalDog(), new MedalPanda(), new MedalWolf(), new MedalElephant()))
		{
			Engine engine = game.Engine;
			Monster monster = Fight(game);
			Assert.Equal(1, Hit(engine, monster), 3);

			// Heavy Hit: 500% once.
			engine.ActivateSkill(0);
			Assert.Equal(5, Hit(engine, monster), 3);
			Assert.Equal(1, Hit(engine, monster), 3);

			// Big Punch: 100% more for five hits.
			engine.ActivateSkill(1);
			for (int i = 0; i < Tuning.skillBigPunchCount; i++)
			{
				Assert.Equal(2, Hit(engine, monster), 3);
			}
			Assert.Equal(1, Hit(engine, monster), 3);

			// Bite (300%) doubles on a boss, Stomp (300%) on a normal enemy.
			engine.ActivateSkill(2);
			Assert.Equal(3, Hit(engine, monster), 3);
			engine.ActivateSkill(3);
			Assert.Equal(6, Hit(engine, monster), 3);
			monster.isBoss = true;
			engine.ActivateSkill(2);
			Assert.True(engine.skillBite == 0);
			engine.pdb.ArrayMedal[2].medalSkill[0].skillCooldown = 0;
			engine.ActivateSkill(2);
			Assert.Equal(6, Hit(engine, monster), 3);
		}
	}

	[Fact]
	public void CriticalAndAttackSkillsLastTheirDuration()
	{
		using (GameHost game = Started(AtLevel(new MedalEagle(), 200), AtLevel(new MedalLion(), 200), AtLevel(new MedalCrocodile(), 200), AtLevel(new MedalDog(), 200)))
		{
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			Monster monster = Fight(game);
			Tuning.criticalChance = 1000;
			double crit = Hit(engine, monster);
			// Eagle Eye: critical damage +100%.
			engine.ActivateSkill(0);
			Assert.Equal(crit * (pdb.getPlayerCriticalDamage() + 1) / pdb.getPlayerCriticalDamage(), Hit(engine, monster), 3);
			Tuning.criticalChance = 0;

			// Roar: Predator medals +50% ATK; Power Surge: the Crocodile +100%.
			double_evrac eagle = pdb.ArrayMedal[0].getAttack(pdb), lion = pdb.ArrayMedal[1].getAttack(pdb);
			double_evrac croc = pdb.ArrayMedal[2].getAttack(pdb), dog = pdb.ArrayMedal[3].getAttack(pdb);
			double_evrac damage = pdb.getPlayerDamage();
			engine.ActivateSkill(1);
			engine.ActivateSkill(2);
			Assert.Equal(1.5, Ratio(pdb.ArrayMedal[0].getAttack(pdb), eagle), 4);
			Assert.Equal(3, Ratio(pdb.ArrayMedal[2].getAttack(pdb), croc), 4);
			Assert.Equal(1, Ratio(pdb.ArrayMedal[3].getAttack(pdb), dog), 4);
			Assert.Equal(1, Ratio(pdb.getPlayerDamage(), damage + (eagle + lion) * 0.5 + croc * 2), 4);

			game.Run("wait 15.1");
			Assert.True(engine.skillEagleEyeDuration <= 0);
			Assert.True(pdb.getPlayerDamage() == damage);
		}
	}

	[Fact]
	public void GoldSkillsRaiseGold()
	{
		using (GameHost game = Started(new MedalBunny(), new MedalTortoise(), new MedalGiraffe()))
		{
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			// Easter Egg: +100% for 20 seconds.
			engine.ActivateSkill(0);
			double_evrac gold = pdb.playerGold;
			engine.AddGold(100);
			Assert.True(pdb.playerGold == gold + 200);
			engine.skillEasterEggDuration = 0;

			// Steal Gold: each hit takes 5% of the enemy's gold, a tenth of that from a boss.
			Monster monster = Fight(game);
			monster.MaxHP = 15000;
			engine.ActivateSkill(2);
			gold = pdb.playerGold;
			engine.DamageEnemy(false);
			Assert.True(pdb.playerGold == gold + 50);
			monster.isBoss = true;
			engine.DamageEnemy(false);
			Assert.True(pdb.playerGold == gold + 55);
			monster.isBoss = false;

			// Midas Touch: the next enemy beaten gives 500% more.
			engine.ActivateSkill(1);
			monster.HP = 1;
			gold = pdb.playerGold;
			engine.DamageEnemy(false);
			Assert.True(pdb.playerGold == gold + 1000 * (pdb.getMonsterGoldPlus() + 5));
			Assert.Equal(0f, engine.skillMidasTouch);
		}
	}

	[Fact]
	public void SpeedSkillsRaiseAttackSpeed()
	{
		using (GameHost game = Started(new MedalCat(), new MedalHorse()))
		{
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			Fight(game);
			while (engine.parallaxSpeed > 0)
			{
				Host.Step();
			}
			float normal = pdb.getPlayerAttackSpeed(engine);

			// Rapid Attack: +100% for 20 of the hero's attacks; showing Maid Stats spends none.
			engine.ActivateSkill(0);
			for (int i = 0; i < 3; i++)
			{
				game.Run("click ButtonStats\nclick PopupMaidStats/ButtonClose");
			}
			Assert.Contains("Attack Speed : 200%", game.Text("PopupMaidStats/TextStats"));
			for (int i = 0; i < Tuning.skillRapidAttackCount; i++)
			{
				engine.CallHeroAttack();
				Assert.Equal(normal / 2, engine.attackCooldown, 4);
			}
			engine.CallHeroAttack();
			Assert.Equal(normal, engine.attackCooldown, 4);

			// Gallop: +50% for 15 seconds.
			engine.ActivateSkill(1);
			Assert.Equal(1.5f, pdb.getPercentageAttackSpeed(engine), 4);
			game.Run("wait 15.1");
			Assert.Equal(1f, pdb.getPercentageAttackSpeed(engine), 4);
		}
	}

	[Fact]
	public void MimicryRepeatsTheLastOtherSkill()
	{
		using (GameHost game = Started(new MedalParrot(), new MedalDog()))
		{
			Engine engine = game.Engine;
			Skill mimicry = engine.pdb.ArrayMedal[0].medalSkill[0];
			// Nothing to repeat yet: not used, no cooldown.
			engine.ActivateSkill(0);
			Assert.Equal(0f, mimicry.skillCooldown);
			Assert.Equal(0, engine.pdb.achievementUseSkills);

			engine.ActivateSkill(1);
			engine.skillHeavyHit = 0;
			engine.ActivateSkill(0);
			Assert.Equal(5f, engine.skillHeavyHit);
			Assert.Equal(90f, mimicry.skillCooldown);
			Assert.Same(engine.pdb.ArrayMedal[1].medalSkill[0], engine.previousSkill);
		}
	}

	[Fact]
	public void OneShotSkillsReachTheirReaders()
	{
		using (GameHost game = Started(new MedalWhale(), new MedalCow(), new MedalPig(), new MedalHamster(), new MedalDog(), new MedalSheep()))
		{
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			// Chest Caller: the next enemy is a treasure chest; Cheat Day: with 30% less HP.
			Monster monster = Fight(game);
			engine.ActivateSkill(0);
			engine.ActivateSkill(5);
			monster.HP = 1;
			engine.DamageEnemy(false);
			Assert.True(engine.skillChestCaller);
			Monster next = Enemy(game);
			Assert.True(next != monster && next.isTreasureChest);
			Assert.False(engine.skillChestCaller);
			Assert.Equal(0.7, Ratio(next.HP, pdb.getEnemyHP()), 4);
			Assert.Equal(0f, engine.skillCheatDay);

			// Double Salary doubles the next side-job reward; Smelting gives refine stones.
			engine.ActivateSkill(1);
			Assert.Equal(Tuning.skillDoubleSalaryMultiplier, engine.skillDoubleSalary);
			int stones = pdb.arrayInventoryEquipment.Count;
			engine.ActivateSkill(2);
			Assert.Equal(stones + Tuning.skillSmeltingStone, pdb.arrayInventoryEquipment.FindAll(e => e.isRefineStone).Count);

			// Automatron presses the other skill buttons by itself.
			engine.ActivateSkill(3);
			Assert.Equal(0f, pdb.ArrayMedal[4].medalSkill[0].skillCooldown);
			game.Run("wait 1.1");
			Assert.Equal(30f, pdb.ArrayMedal[4].medalSkill[0].skillCooldown, 0);
		}
	}

	[Fact]
	public void PassiveSkillsCountWhenLearnedOnTheActiveMedals()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		for (int i = 0; i < 7; i++)
		{
			pdb.ArrayMedal.Add(new MedalWhale());
		}
		Skill richie = pdb.ArrayMedal[0].getSkill(Skill.SkillType.RichieRich);
		Assert.Equal(0f, richie.getSkillNumber());
		Assert.Equal(10f, richie.getSkillNumber(true));
		Assert.Equal(0f, pdb.getSkillNumberAccumulative(Skill.SkillType.RichieRich));

		foreach (Medal m in pdb.ArrayMedal)
		{
			m.getSkill(Skill.SkillType.RichieRich).skillLevel = 2;
		}
		Assert.Equal(120f, pdb.getSkillNumberAccumulative(Skill.SkillType.RichieRich));
		Assert.Equal(1 + 1.2f, pdb.getMonsterGoldPlus(), 3);
	}

	[Fact]
	public void SkillPointsComeEveryTierAndSpendUpToTheMax()
	{
		using (GameHost game = Started(new MedalDog()))
		{
			Engine engine = game.Engine;
			PlayerDatabase pdb = engine.pdb;
			Medal dog = pdb.ArrayMedal[0];
			for (int i = 0; i < Tuning.lvlMultiplier; i++)
			{
				Assert.Equal(0, dog.skillPointAvailable);
				dog.LevelUP(pdb);
			}
			Assert.Equal(1, dog.skillPointAvailable);
			// x5: five levels and one point a press.
			pdb.optionMedalLevelup = 1;
			dog.LevelUP(pdb);
			Assert.Equal(Tuning.lvlMultiplier + 5, dog.level);
			Assert.Equal(2, dog.skillPointAvailable);

			// Max: every point at once, up to the skill's max level.
			pdb.optionMedalLevelup = 2;
			dog.skillPointAvailable = 25;
			game.Run("click Medal0/MedalIcon\nclick PopupMedalInfo/SkillPassive_2\nclick PopupMedalInfo/ButtonUpgrade");
			Skill bossKiller = dog.medalSkill[2];
			Assert.Equal(bossKiller.skillMaxLevel, bossKiller.skillLevel);
			Assert.Equal(25 - bossKiller.skillMaxLevel, dog.skillPointAvailable);
			game.Run("click PopupMedalInfo/ButtonUpgrade");
			Assert.Equal(bossKiller.skillMaxLevel, bossKiller.skillLevel);
			Assert.Equal(25 - bossKiller.skillMaxLevel, dog.skillPointAvailable);
			Assert.Contains("Boss Killer [10 / 10]", game.Text("PopupMedalInfo/TextNamaSkill"));
			Assert.Contains(">100%<", game.Text("PopupMedalInfo/TextInfoSkill"));
		}
	}
}
