using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Constants and formulas of the game.
/// </summary>
public class Tuning
{
	#region Medal
	/// <summary>
	/// Levels in one medal tier: a skill point and a x1.4 attack step each time.
	/// </summary>
	public static int lvlMultiplier = 10;
	public static int commonDefaultAttack = 5;
	/// <summary>
	/// Gold for a medal's first level; the upgrade tutorial shows at this much gold.
	/// </summary>
	public static int commonDefaultCost = 10;
	/// <summary>
	/// ATK gained by each extra copy of a medal: a stack of 3 gives +100%.
	/// </summary>
	public static float multiplierDamageStack = 0.5f;
	#endregion

	#region Battle
	/// <summary>
	/// Seconds per frame of the hero's run and attack animations.
	/// </summary>
	public static float animationDelay = 0.08f;
	/// <summary>
	/// Units per second the background and enemies scroll while the hero runs, or dashes.
	/// </summary>
	public static float defaultParallaxSpeed = 4f;
	public static float dashParallaxSpeed = 16f;
	/// <summary>
	/// Battle starts when the enemy's left edge is this close to the hero.
	/// </summary>
	public static float enemyDiffXForBattle = 1f;
	/// <summary>
	/// An enemy is placed this far ahead of the hero.
	/// </summary>
	public static float enemySpawnDistance = 8f;
	/// <summary>
	/// Seconds from a kill to the next enemy.
	/// </summary>
	public static float delayToNewSpawn = 0.5f;
	/// <summary>
	/// Seconds per attack with no bonus.
	/// </summary>
	public static float attackSpeed = 0.6f;
	/// <summary>
	/// Critical chance out of 1000 (2.5%) and critical damage multiplier with no bonus.
	/// </summary>
	public static int criticalChance = 25;
	public static float criticalDamage = 2f;
	/// <summary>
	/// Extra critical chance, in percent, while Eagle Eye or Huge Impact runs.
	/// </summary>
	public static int skillEagleEyeCritChance = 20;
	public static int skillHugeImpactCritChance = 30;
	#endregion

	#region Enemy
	/// <summary>
	/// HP on stage 1 step 1; each stage multiplies it by enemyHPGrowth, each step adds
	/// enemyHPStep of it, and the boss on step 10 has bossHPMultiplier times that.
	/// </summary>
	public static int enemyBaseHP = 30;
	public static float enemyHPGrowth = 1.18f;
	public static float enemyHPStep = 0.05f;
	public static float bossHPMultiplier = 5f;
	/// <summary>
	/// Seconds to beat a boss with no bonus.
	/// </summary>
	public static float bossTimer = 30f;
	/// <summary>
	/// Stages in each location, Forest first.
	/// </summary>
	public static int stagePerLocation = 10;
	/// <summary>
	/// Percent chance that an enemy is a treasure chest, and that a boss of every fifth stage
	/// drops a medal, with no bonus.
	/// </summary>
	public static int treasureChestChance = 2;
	public static int chanceDropMedal = 30;
	public static float TreasureChestGoldMultiplier = 10f;

	/// <summary>
	/// Gold for beating the monster: its full HP / 15.
	/// </summary>
	public static double_evrac getFormulaGoldFromHP(Monster what)
	{
		return getFormulaGoldFromHP(what.MaxHP);
	}
	public static double_evrac getFormulaGoldFromHP(double_evrac HP)
	{
		return HP / 15;
	}
	#endregion

	#region Interface
	public static Color colorButtonDisable = new Color(0.46f, 0.46f, 0.46f, 1f);
	/// <summary>
	/// Debug mode presses every skill and medal button once a second (key A toggles it).
	/// </summary>
	public static bool IsDebugMode = false;
	public static bool ShowFPS = false;
	#endregion

	#region Skills and medal sets
	// Active skills: the parts of their effect that do not grow with the skill level (the level
	// part is the skill number, see Skill).
	public static int	skillRapidAttackCount			= 20;	// attacks
	public static int	skillBigPunchCount				= 5;	// hits
	public static float	skillEasterEggDuration			= 20;	// seconds
	public static float	skillGallopDuration				= 15;
	public static float	skillRoarDuration				= 15;
	public static float	skillEagleEyeDuration			= 15;
	public static float	skillPowersurgeDuration			= 15;
	public static float	skillStealGoldDuration			= 10;
	public static float	skillDoubleSalaryMultiplier		= 2;
	public static float	skillEnhancedWeaponsDuration	= 20;
	public static int	skillSmeltingStone				= 5;	// refine stones

	/// <summary>
	/// Every medal kind; medal loot draws one of them.
	/// </summary>
	public static System.Type[] medalKinds =
	{
		typeof(MedalCat),		typeof(MedalDog),		typeof(MedalHamster),	typeof(MedalParrot),
		typeof(MedalBunny),		typeof(MedalHorse),		typeof(MedalPanda),		typeof(MedalTortoise),
		typeof(MedalCrocodile),	typeof(MedalEagle),		typeof(MedalLion),		typeof(MedalWolf),
		typeof(MedalBear),		typeof(MedalElephant),	typeof(MedalGiraffe),	typeof(MedalWhale),
		typeof(MedalChicken),	typeof(MedalCow),		typeof(MedalPig),		typeof(MedalSheep),
	};

	/// <summary>
	/// The names (Medal.nama) of the medals of a set; Mythical has none yet.
	/// </summary>
	public static string[] getMedalSet(Medal.enumMedalSet whatSet)
	{
		List<string> temp = new List<string>();
		foreach(System.Type kind in medalKinds)
		{
			Medal m = (Medal)System.Activator.CreateInstance(kind);
			if(m.medalSet == whatSet)
			{
				temp.Add(m.nama);
			}
		}
		return temp.ToArray();
	}

	public static string getSetName(Medal.enumMedalSet whatSet)
	{
		string nama = whatSet == Medal.enumMedalSet.HomePet ? "Home Pet" : whatSet.ToString();
		return LanguageManager.GetStringUI(nama + " Set");
	}

	/// <summary>
	/// ATK multiplier of each medal of a set for how many medals of that set the player owns: one
	/// gives none, a full set of four doubles it.
	/// </summary>
	public static float getSetBonusMultiplier(int count)
	{
		if(count <= 1)
		{
			return 1f;
		}
		else if(count == 2)
		{
			return 1.2f;
		}
		else if(count == 3)
		{
			return 1.5f;
		}
		return 2f;
	}
	#endregion

	#region Equipment
	// Highest stage reached that opens the equipment tab (and slot 1), then slots 2 to 4.
	public static int levelReqEquipmentSlot1 = 10;
	public static int levelReqEquipmentSlot2 = 25;
	public static int levelReqEquipmentSlot3 = 50;
	public static int levelReqEquipmentSlot4 = 100;
	// Highest stage reached from which the items' weapon sets count.
	public static int levelReqEquipmentSet = 25;

	// Diamonds for each whole minute of crafting left: 1 hour left costs 30.
	public static float craftingDiamondCostPerMinute = 0.5f;

	// Percent chance of Common, Rare, Epic and Legendary for 1, 4 and 8 hours of crafting.
	public static int[] craftingChanceHour1 = { 70, 22, 7, 1 };
	public static int[] craftingChanceHour4 = { 45, 35, 15, 5 };
	public static int[] craftingChanceHour8 = { 20, 40, 28, 12 };

	// ATK % an item gives for each of its levels, by rarity.
	public static float[] equipmentAttackPerLevel = { 5, 10, 20, 40 };
	// Exp for one level.
	public static int equipmentMaxExp = 100;
	// Refine exp a stone gives, and an item for each of its levels, by rarity.
	public static int refineExpStone = 50;
	public static int[] refineExpEquipment = { 20, 40, 80, 160 };
	// Value of each Equipment.enumStatsSkill for a Common item (percent; seconds for BossTimer);
	// Rare doubles it, Epic triples it, Legendary quadruples it.
	public static float[] equipmentStatsValue = { 5, 5, 10, 1, 10, 3, 1, 10 };

	// Set bonus for 1, 2, 3 and 4 equipped items of the set: blunt adds Monster Gold %, sharp ATK %,
	// pocket Attack Speed %.
	public static int[] bluntWeaponSetBonus = { 5, 15, 30, 50 };
	public static int[] sharpWeaponSetBonus = { 5, 15, 30, 50 };
	public static int[] pocketWeaponSetBonus = { 2, 5, 10, 20 };

	public static string colorEquipmentSetLocked = "#9A9A9A";
	#endregion

	#region Job
	public static int levelReqJob = 15;
	/// <summary>
	/// Minutes between free refreshes of a side job.
	/// </summary>
	public static int maxCooldownButtonRefreshJob = 60;
	/// <summary>
	/// Minutes between refreshes after a video.
	/// </summary>
	public static int maxCooldownButtonRefreshJobWatchAds = 30;
	#endregion

	#region Shop
	/// <summary>
	/// Seconds a video boost lasts.
	/// </summary>
	public static int durationATKAds = 600;
	public static int durationGoldAds = 14400;
	/// <summary>
	/// Diamonds for the diamond video; it can be watched again after 30 minutes.
	/// </summary>
	public static int diamondWatchAds = 10;
	/// <summary>
	/// Diamond prices of the shop rows.
	/// </summary>
	public static int priceShopAtkMultiplier = 1000;
	public static int priceShopGoldMultiplier = 800;
	public static int priceShopCostumeBlueJacket = 500;
	#endregion
}
