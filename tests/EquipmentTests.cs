/*
 * Checks crafting time and cost, equipping, refining, set bonuses and the inventory order of
 * equipment. Scene tests start from Ready and click through GameHost.Run. The others work on a
 * bare PlayerDatabase and Equipment objects. Item makes a Common item of a given set and attack
 * per level, with a CriticalChance 1 prefix and a RebirthPoint 5 suffix, so stat totals can be
 * counted by hand. Stone takes a refine stone from a throwaway database.
 */
using UnityEngine;
using Xunit;

[Collection("Host")]
public class EquipmentTests
{
	/// <summary>
	/// The game scene past its first tutorial, with the equipment tab and its sets open and no
	/// achievement left to clear (so no reward diamonds come in).
	/// </summary>
	static GameHost Ready()
	{
		GameHost game = GameHost.Playing();
		PlayerDatabase pdb = game.Engine.pdb;
		// Set bonuses turn on only once achievementHighestStage reaches levelReqEquipmentSet, as
		// the set bonus test shows.
		pdb.achievementHighestStage = Tuning.levelReqEquipmentSet;
		foreach (Achievement a in pdb.ArrayAchievement) a.cleared = true;
		game.Run("click ButtonTabEquipment");
		return game;
	}

	static Equipment Item(Equipment.enumWeaponSet set, float atkPerLevel)
	{
		Equipment e = new Equipment();
		// ctr rolls the item with a crafting length of 1, as the rarity test does; every field set
		// after it replaces the rolled value.
		e.ctr(null, 1);
		e.weaponSet = set;
		e.attackPerLevel = atkPerLevel;
		e.rarity = Equipment.enumRarity.Common;
		e.statsPrefix = Equipment.enumStatsSkill.CriticalChance;
		e.valuePrefix = 1;
		e.statsSuffix = Equipment.enumStatsSkill.RebirthPoint;
		e.valueSuffix = 5;
		return e;
	}

	static Equipment Stone()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		// On a fresh database the new stone is the only inventory entry, at index 0.
		pdb.AddRefineStone(1);
		return pdb.arrayInventoryEquipment[0];
	}

	[Fact]
	public void LongerCraftingGivesBetterRarityOdds()
	{
		// A fixed seed makes the 2000 rolls repeatable.
		UnityEngine.Random.InitState(7);
		int rare1 = 0, rare8 = 0;
		for (int i = 0; i < 2000; i++)
		{
			Equipment a = new Equipment();
			a.ctr(null, 1);
			if (a.rarity != Equipment.enumRarity.Common) rare1++;
			Equipment b = new Equipment();
			b.ctr(null, 8);
			if (b.rarity != Equipment.enumRarity.Common) rare8++;
			Assert.False(string.IsNullOrEmpty(b.nama));
			Assert.Equal(1, b.level);
		}
		// 8-hour crafts must give at least 500 more non-Common items out of 2000 than 1-hour
		// crafts.
		Assert.True(rare8 > rare1 + 500, rare1 + " vs " + rare8);
	}

	[Fact]
	public void CraftingTimeIsCutByEquipmentAtMostByNinetyPercent()
	{
		using GameHost game = Ready();
		PlayerDatabase pdb = game.Engine.pdb;
		Equipment smith = Item(Equipment.enumWeaponSet.setBluntWeapon, 5);
		smith.statsSuffix = Equipment.enumStatsSkill.CraftingTime;
		smith.valueSuffix = 20;
		pdb.arrayEquipment[0] = smith;
		game.Run("click ButtonStartCrafting\nclick ButtonHour4");
		Assert.Equal(4, pdb.craftingHour);
		// A CraftingTime suffix of 20 cuts 20% of 4 hours: 14400 × 0.2 = 2880, leaving 11520 s,
		// shown as 03:12:00.
		Assert.Equal(14400 - 2880, pdb.craftingTimeMaximumSeconds);
		Assert.Equal("03:12:00", game.Text("TextTimerCraft"));

		// A craftingTimeStart of 0 means no craft is running, which lets a new craft start.
		pdb.craftingTimeStart = 0;
		smith.valueSuffix = 95;
		game.Run("click ButtonTabEquipment\nclick ButtonStartCrafting\nclick ButtonHour8");
		// A 95% cut is held at 90%: 8 hours is 28800 s, and 10% of that is 2880.
		Assert.Equal(2880, pdb.craftingTimeMaximumSeconds);
	}

	[Fact]
	public void InstantCraftCostsTheWholeMinutesLeftOrNothingHappens()
	{
		using GameHost game = Ready();
		PlayerDatabase pdb = game.Engine.pdb;
		game.Run("click ButtonStartCrafting\nclick ButtonHour1");
		// 1770 seconds left: 29 whole minutes at 0.5 diamond = 14.
		pdb.craftingTimeStart = Misc.GetCurrentSeconds() - 1830;
		// Waiting a second lets the timer text refresh with the new start time.
		game.Run("wait 1.1");
		Assert.Equal("14", game.Text("TextDiamondInstant"));

		pdb.playerDiamond = 13;
		// 13 diamonds is one short of the 14 needed, so the inventory stays empty and the craft
		// keeps running.
		game.Run("click ButtonInstantCraft");
		Assert.Empty(pdb.arrayInventoryEquipment);
		Assert.True(pdb.craftingTimeStart > 0);

		pdb.playerDiamond = 20;
		game.Run("click ButtonInstantCraft");
		// 20 − 14 leaves 6 diamonds; the craft finishes, resets its start to 0 and counts toward
		// the crafted achievement.
		Assert.Equal(6, pdb.playerDiamond);
		Assert.Single(pdb.arrayInventoryEquipment);
		Assert.Equal(0, pdb.craftingTimeStart);
		Assert.Equal(1, pdb.achievementEquipmentCrafted);
		Assert.Equal(pdb.arrayInventoryEquipment[0].GetName(), game.Text("PopupCraftingComplete/TextNama"));
	}

	[Fact]
	public void EquippingSwapsTheOldItemBackAndAttackFollows()
	{
		using GameHost game = Ready();
		PlayerDatabase pdb = game.Engine.pdb;
		Equipment weak = Item(Equipment.enumWeaponSet.setPocketWeapon, 5);
		Equipment strong = Item(Equipment.enumWeaponSet.setBluntWeapon, 40);
		strong.rarity = Equipment.enumRarity.Legendary;
		pdb.arrayInventoryEquipment.Add(weak);
		pdb.arrayInventoryEquipment.Add(strong);
		string before = pdb.getPlayerDamage().print();

		// The inventory lists the strong item first.
		game.Run("click PrefabEquipment 1\nclick ButtonChange\nclick ButtonEquip");
		Assert.Same(strong, pdb.arrayEquipment[0]);
		Assert.Equal(new[] { weak }, pdb.arrayInventoryEquipment);
		// The Legendary item at level 1 now gives its 40 attack per level.
		Assert.Equal(40f, pdb.getAttackEquipment());
		Assert.NotEqual(before, pdb.getPlayerDamage().print());
		Assert.Contains("Blunt Weapon Set", game.Text("PopupEquipmentInfo/TextStatus"));

		// The inventory now holds only the weak item, so the same clicks swap it back in.
		game.Run("click ButtonChange\nclick ButtonEquip");
		Assert.Same(weak, pdb.arrayEquipment[0]);
		Assert.Equal(new[] { strong }, pdb.arrayInventoryEquipment);
		Assert.Equal(5f, pdb.getAttackEquipment());
	}

	[Fact]
	public void InventoryFoldsStonesIntoOneSlotWhenFewerSlotsAreNeededThanMadeBefore()
	{
		using GameHost game = Ready();
		PlayerDatabase pdb = game.Engine.pdb;
		for (int i = 0; i < 4; i++) pdb.arrayInventoryEquipment.Add(Item(Equipment.enumWeaponSet.setSharpWeapon, 5));
		// Four items plus three stones that stack into one entry.
		pdb.AddRefineStone(3);

		game.Run("click PrefabEquipment 1\nclick ButtonChange");
		// Five rows: four items and one stone stack.
		Assert.Equal(5, game.Screen().FindAll(l => l.Contains("PrefabEquipmentInventory(Clone)/TextNama")).Count);
		game.Run("click ButtonEquip\nclick ButtonChange");
		var names = game.Screen().FindAll(l => l.Contains("PrefabEquipmentInventory(Clone)/TextNama"));
		// After one item is equipped, only four rows remain, with the stones still folded into the
		// last row.
		Assert.Equal(4, names.Count);
		Assert.EndsWith("Refine Stone x3", names[3]);
	}

	[Fact]
	public void RefineExpShowsPendingLevelsAndAppliesOnlyOnProcess()
	{
		Equipment item = Item(Equipment.enumWeaponSet.setSharpWeapon, 5);
		Equipment s1 = Stone(), s2 = Stone(), s3 = Stone();
		PlayerDatabase pdb = new PlayerDatabase();

		// Queued materials only change the values read with true (pending); false reads the item
		// as it is now.
		item.addMaterial(s1, pdb);
		item.addMaterial(s2, pdb);
		item.addMaterial(s3, pdb);
		// 3 stones x 50 exp = 150: one level and 50 exp, shown but not applied.
		Assert.Equal(2, item.getLevel(true));
		Assert.Equal(50, item.getExp(true));
		// Attack is 5 per level, so the pending level 2 gives 10.
		Assert.Equal(10f, item.getAttack(true));
		Assert.Equal(1, item.getLevel(false));
		Assert.Equal(5f, item.getAttack(false));

		item.removeMaterial(s3, pdb);
		Assert.Equal(2, item.getLevel(true));
		// Two stones give 100 exp, exactly one level up from level 1, with nothing left over.
		Assert.Equal(0, item.getExp(true));

		// Cancel: nothing changes.
		item.clearRefineMaterial();
		Assert.Equal(1, item.getLevel(true));
		Assert.Equal(0, item.exp);

		// An item material gives its rarity's exp for each of its levels: Rare level 2 = 80.
		Equipment rare = Item(Equipment.enumWeaponSet.setBluntWeapon, 10);
		rare.rarity = Equipment.enumRarity.Rare;
		rare.level = 2;
		item.addMaterial(rare, pdb);
		item.addMaterial(s1, pdb);
		// 80 from the Rare item plus 50 from the stone is 130: one level and 30 exp, now applied,
		// so pending and applied agree.
		item.ProcessRefineMaterial();
		Assert.Equal(2, item.level);
		Assert.Equal(30, item.exp);
		Assert.Equal(2, item.getLevel(true));
	}

	[Fact]
	public void SetBonusCountsEquippedItemsOfTheSetOnceTheSetIsUnlocked()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		pdb.arrayEquipment[0] = Item(Equipment.enumWeaponSet.setSharpWeapon, 5);
		pdb.arrayEquipment[1] = Item(Equipment.enumWeaponSet.setSharpWeapon, 10);
		pdb.arrayEquipment[2] = Item(Equipment.enumWeaponSet.setBluntWeapon, 5);

		pdb.achievementHighestStage = Tuning.levelReqEquipmentSet - 1;
		// One stage short of the unlock, there are no set bonuses: attack is only 5 + 10 + 5 = 20.
		Assert.Equal(20f, pdb.getAttackEquipment());
		Assert.Equal(0f, pdb.getEquipmentStats(Equipment.enumStatsSkill.GoldPlus));

		pdb.achievementHighestStage = Tuning.levelReqEquipmentSet;
		// Two sharp pieces add sharpWeaponSetBonus[1] to attack, and one blunt piece gives
		// bluntWeaponSetBonus[0] as GoldPlus.
		Assert.Equal(20f + Tuning.sharpWeaponSetBonus[1], pdb.getAttackEquipment());
		Assert.Equal((float)Tuning.bluntWeaponSetBonus[0], pdb.getEquipmentStats(Equipment.enumStatsSkill.GoldPlus));
		Assert.Equal(0f, pdb.getEquipmentStats(Equipment.enumStatsSkill.AttackSpeed));
		// Each of the three items adds prefix 1 and suffix 5, giving 3 and 15.
		Assert.Equal(3f, pdb.getEquipmentStats(Equipment.enumStatsSkill.CriticalChance));
		Assert.Equal(15f, pdb.getEquipmentStats(Equipment.enumStatsSkill.RebirthPoint));
	}

	[Fact]
	public void ReorderPutsStonesTogetherAfterTheBestItems()
	{
		PlayerDatabase pdb = new PlayerDatabase();
		pdb.AddRefineStone(1);
		Equipment common = Item(Equipment.enumWeaponSet.setSharpWeapon, 5);
		common.rarity = Equipment.enumRarity.Common;
		pdb.arrayInventoryEquipment.Add(common);
		pdb.AddRefineStone(1);
		Equipment epic = Item(Equipment.enumWeaponSet.setSharpWeapon, 20);
		epic.rarity = Equipment.enumRarity.Epic;
		pdb.arrayInventoryEquipment.Add(epic);

		// The stones were added between the items, but after reordering they sit together after
		// the items, which are sorted best rarity first.
		pdb.ReorderEquipment();
		Assert.Same(epic, pdb.arrayInventoryEquipment[0]);
		Assert.Same(common, pdb.arrayInventoryEquipment[1]);
		Assert.True(pdb.arrayInventoryEquipment[2].isRefineStone);
		Assert.True(pdb.arrayInventoryEquipment[3].isRefineStone);
	}
}
