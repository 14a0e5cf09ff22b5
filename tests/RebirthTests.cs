/*
 * Guardian and rebirth tests. Most build bare PlayerDatabase objects: With adds a single guardian
 * at a chosen level, and the test compares a getter against a database without it, so the
 * difference is that guardian's effect alone. Ratio divides in double_evrac and reads the raw
 * value. The last test plays a full rebirth, then a summon and an upgrade, through the scene's own
 * buttons.
 */
using System;
using Xunit;

[Collection("Host")]
public class RebirthTests
{
	/// <summary>
	/// The database holds exactly this one guardian, so no other guardian's effect mixes into the
	/// getters.
	/// </summary>
	static PlayerDatabase With(Guardian.EnumGuardianType type, int level)
	{
		PlayerDatabase pdb = new PlayerDatabase();
		Guardian g = new Guardian(type);
		g.level = level;
		pdb.ArrayGuardian.Add(g);
		return pdb;
	}

	static double Ratio(double_evrac a, double_evrac b)
	{
		return (a / b)._Value;
	}

	[Fact]
	public void SummonCostRisesWithEachGuardianOwned()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		// With no guardians owned the summon costs 5 tokens.
		Assert.True(pdb.getCostSummonGuardian() == 5);
		double_evrac last = 0;
		// Each pass checks that the cost rose, then adds a guardian of the next type, so last ends
		// as the cost with maxGuardian minus one owned, expected 605.
		for (int i = 0; i < Guardian.maxGuardian; i++)
		{
			Assert.True(pdb.getCostSummonGuardian() > last);
			last = pdb.getCostSummonGuardian();
			pdb.ArrayGuardian.Add(new Guardian((Guardian.EnumGuardianType)i));
		}
		Assert.True(last == 605);
		// The loop casts every index to a type, which needs maxGuardian to equal the number of
		// guardian types.
		Assert.Equal(Guardian.maxGuardian, Enum.GetValues(typeof(Guardian.EnumGuardianType)).Length);
	}

	[Fact]
	public void UpgradeCostRisesWithLevelUpToMaxLevel()
	{
		Guardian g = new Guardian(Guardian.EnumGuardianType.Ares);
		double_evrac total = 0;
		// The cost is 5 times the current level. From level 1 to a max of 10 the sum is 5 × (1 + …
		// + 9) = 5 × 45 = 225, and the loop leaves the guardian at max level.
		for (; g.level < g.maxLevel; g.level++)
		{
			Assert.True(g.getGuardianUpgradeCost() == 5 * g.level);
			total += g.getGuardianUpgradeCost();
		}
		Assert.True(total == 225);
		Assert.Equal(250f, g.getGuardianNumber(g.level));
	}

	[Theory]
	[InlineData(Guardian.EnumGuardianType.Ares, typeof(MedalDog), typeof(MedalBunny))]
	[InlineData(Guardian.EnumGuardianType.Cupid, typeof(MedalBunny), typeof(MedalLion))]
	[InlineData(Guardian.EnumGuardianType.Artemis, typeof(MedalLion), typeof(MedalElephant))]
	[InlineData(Guardian.EnumGuardianType.Atlas, typeof(MedalElephant), typeof(MedalDog))]
	public void SetGuardianRaisesOnlyItsSetAttack(Guardian.EnumGuardianType type, Type inSet, Type other)
	{
		// Guardian at level 2 against none; each pair below compares the same medal at level 300.
		PlayerDatabase none = new PlayerDatabase(), with = With(type, 2);
		Medal medal = (Medal)Activator.CreateInstance(inSet);
		Medal otherMedal = (Medal)Activator.CreateInstance(other);
		// Level 2: +50%.
		Assert.Equal(1.5, Ratio(medal.getAttackAtLevel(with, 300), medal.getAttackAtLevel(none, 300)), 3);
		Assert.Equal(1.0, Ratio(otherMedal.getAttackAtLevel(with, 300), otherMedal.getAttackAtLevel(none, 300)), 3);
	}

	[Fact]
	public void TenjinCutsMedalCostAndHenmezCutsCooldown()
	{
		Medal medal = new MedalDog();
		PlayerDatabase none = new PlayerDatabase();
		// Level 2: -6%.
		Assert.Equal(0.94, Ratio(medal.getLevelUPcost(200, With(Guardian.EnumGuardianType.Tenjin, 2)), medal.getLevelUPcost(200, none)), 3);
		Assert.Equal(0.94f * medal.getSkillActiveMaxCooldown(none), medal.getSkillActiveMaxCooldown(With(Guardian.EnumGuardianType.Henmez, 2)), 3);
	}

	[Fact]
	public void GuardianEffectsReachTheirGetters()
	{
		PlayerDatabase none = new PlayerDatabase();
		// Level 3 of each: Fortuna 3% (out of 10000), Plutus +60% enemy gold, Chronos +3 s, Hestia +30% offline gold.
		Assert.Equal(300, With(Guardian.EnumGuardianType.Fortuna, 3).getFortunaChance() - none.getFortunaChance());
		Assert.Equal(0.6, With(Guardian.EnumGuardianType.Plutus, 3).getMonsterGoldPlus() - none.getMonsterGoldPlus(), 3);
		Assert.Equal(3.0, With(Guardian.EnumGuardianType.Chronos, 3).getBossTimer() - none.getBossTimer(), 3);
		Assert.Equal(0.3, With(Guardian.EnumGuardianType.Hestia, 3).getOfflineGoldBonus() - none.getOfflineGoldBonus(), 3);
		// The accumulative number sums Valkyrie's value over owned guardians: 30 at level 3, and 0
		// when none is owned.
		Assert.Equal(30f, With(Guardian.EnumGuardianType.Valkyrie, 3).getGuardianNumberAccumulative(Guardian.EnumGuardianType.Valkyrie));
		Assert.Equal(0f, none.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Valkyrie));
	}

	[Fact]
	public void RebirthGivesTokensResetsTheRunAndTheTokensSummonAndUpgradeAGuardian()
	{
		using GameHost game = GameHost.Playing();
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		// Playing marked these tutorials as seen; clearing them lets the test see them shown and
		// then closed.
		pdb.tutorial_rebirth = pdb.tutorial_guardian = false;
		game.Run("key T\nwait 0.5");
		// A medal at level 150 adds the 150 / 150 term to the rebirth points.
		pdb.ArrayMedal[0].level = 150;
		// The rebirth tutorial shows at stage 50 and the click that opens the popup ends it.
		Assert.Equal(LanguageManager.GetStringUI("TutorialRebirth"), game.Text("PopupTutorial/TextTutorial"));
		game.Run("click ButtonRebirth");
		Assert.True(pdb.tutorial_rebirth);
		// 5 + (100 - 50) / 10 + 150 / 150.
		Assert.Equal("11", game.Text("PopupRebirth/TextRebirthPoin"));

		// The reset waits under the 2 s fade; play goes on after the fade out.
		game.Run("click PopupRebirth/ButtonRebirth\nwait 1");
		// One second into the fade the stage is still 100, so the reset has not run yet.
		Assert.Equal(100, pdb.playerCurrentStage);
		game.Run("wait 1.5");
		Assert.True(pdb.playerRebirthToken == 11);
		Assert.Equal(1, pdb.rebirthCounter);
		Assert.Equal(1, pdb.playerCurrentStage);
		Assert.Equal(0, pdb.ArrayMedal[0].level);
		Assert.True(pdb.playerGold == 0);
		game.Run("wait 1.5");
		Assert.True(engine.GetIsPlaying());

		// The tab opens now (ending its tutorial): tokens, their ATK, the summon cost.
		game.Run("click ButtonTabGuardian");
		Assert.True(pdb.tutorial_guardian);
		Assert.Equal("11", game.Text("TextRebirthToken"));
		// 11 tokens show as +110% ATK, 10% a token.
		Assert.Equal("ATK +110%", game.Text("TextDamageRebirth"));
		Assert.Equal("5", game.Text("TextSummonCost"));

		// The first summon costs 5 tokens, so 11 leaves 6.
		game.Run("click ButtonSummon\nclick PopupSummon/Choice_1\nclick PopupSummon/ButtonChoose");
		Assert.Single(pdb.ArrayGuardian);
		Assert.True(pdb.playerRebirthToken == 6);
		Assert.Equal(1, engine.ContentGuardian.transform.childCount);
		// The next costs 20: Summon does nothing.
		game.Run("click ButtonSummon");
		Assert.False(game.Find("PopupSummon").activeInHierarchy);

		game.Run("click PrefabGuardian(Clone)");
		Assert.Equal("Level 1 / 10", game.Text("PopupGuardian/TextLevel"));
		// Level 1 costs 5 × 1 = 5 tokens to upgrade, so 6 leaves 1.
		game.Run("click PopupGuardian/ButtonUpgrade");
		Assert.Equal(2, pdb.ArrayGuardian[0].level);
		Assert.True(pdb.playerRebirthToken == 1);
		Assert.Equal(pdb.ArrayGuardian[0].getGuardianDesc(2), game.Text("PopupGuardian/TextCurrentEffect"));
		Assert.Equal("ATK : " + pdb.getPlayerDamage().print(), game.Text("TextStage"));
	}
}
