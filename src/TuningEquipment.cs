public partial class Tuning
{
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
}
