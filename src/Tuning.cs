using UnityEngine;

/// <summary>
/// Constants and formulas of the battle. Other parts keep theirs in Tuning partial files.
/// </summary>
public partial class Tuning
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
}
