using System.Collections.Generic;
using System.Linq;

public partial class PlayerDatabase
{
	// Four slots; an empty slot holds an Equipment with no name.
	public Equipment[] arrayEquipment = { new Equipment(), new Equipment(), new Equipment(), new Equipment() };
	public List<Equipment> arrayInventoryEquipment = new List<Equipment>();

	// Seconds (Misc.GetCurrentSeconds) when crafting started; 0 when nothing is crafting.
	public int craftingTimeStart = 0;
	public int craftingHour = 0;
	public int craftingTimeMaximumSeconds = 0;
	public int achievementEquipmentCrafted = 0;

	public bool hasUnlockedEquipments = false;

	public List<Costume> ArrayCostume = new List<Costume>() { new Costume(Costume.enumCostumeName.Default) };
	public Costume playerCostume;

	/// <summary>
	/// Summed percent (seconds for BossTimer) of a stat over the equipped items. The blunt set adds
	/// to GoldPlus and the pocket set to AttackSpeed.
	/// </summary>
	public float getEquipmentStats(Equipment.enumStatsSkill what)
	{
		float temp = 0;
		if(arrayEquipment != null){
			foreach(Equipment current in arrayEquipment){
				if(current != null){
					temp += current.getStats(what);
				}
			}
		}
		if(what == Equipment.enumStatsSkill.GoldPlus){
			temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setBluntWeapon,Tuning.bluntWeaponSetBonus);
		}
		else if(what == Equipment.enumStatsSkill.AttackSpeed){
			temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setPocketWeapon,Tuning.pocketWeaponSetBonus);
		}
		return temp;
	}

	/// <summary>
	/// ATK percent from equipment: the equipped items (raised by Enhanced Weapons while it lasts),
	/// the sharp set bonus and the Weaponry skill.
	/// </summary>
	public float getAttackEquipment()
	{
		float temp = 0;
		if(arrayEquipment != null){
			foreach(Equipment current in arrayEquipment){
				if(current != null){
					temp += current.getAttack(false);
				}
			}
		}
		temp += temp*skillEnhancedWeaponsNumber;
		temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setSharpWeapon,Tuning.sharpWeaponSetBonus);
		temp += getSkillNumberAccumulative(Skill.SkillType.Weaponry);
		return temp;
	}

	/// <summary>
	/// The bonus table is read at the count of equipped items of the set, less one: two sharp
	/// items read sharpWeaponSetBonus[1].
	/// </summary>
	private float getEquipmentSetBonus(Equipment.enumWeaponSet set, int[] bonus)
	{
		int count = 0;
		if(arrayEquipment != null){
			foreach(Equipment current in arrayEquipment){
				if(current != null && current.getWeaponSet(this) == set){
					count ++;
				}
			}
		}
		if(count <= 0){
			return 0;
		}
		return bonus[System.Math.Min(count,bonus.Length) - 1];
	}

	/// <summary>
	/// Items first, best rarity then highest level; refine stones last, all together.
	/// </summary>
	public void ReorderEquipment()
	{
		List<Equipment> sorted = arrayInventoryEquipment.OrderBy(e => e.isRefineStone).ThenByDescending(e => e.rarity).ThenByDescending(e => e.level).ToList();
		arrayInventoryEquipment.Clear();
		arrayInventoryEquipment.AddRange(sorted);
	}

	public void AddRefineStone(int number)
	{
		for(int i = 0; i < number; i ++){
			Equipment stone = new Equipment();
			stone.nama = "Refine Stone";
			stone.SpriteName = "equipment/refine_stone";
			stone.isRefineStone = true;
			arrayInventoryEquipment.Add(stone);
		}
	}

	/// <summary>
	/// The costume worn; the first one owned until the player picks another.
	/// </summary>
	public Costume getPlayerCostume()
	{
		if(playerCostume == null){
			if(ArrayCostume.Count <= 0){
				ArrayCostume.Add(new Costume(Costume.enumCostumeName.Default));
			}
			playerCostume = ArrayCostume[0];
		}
		return playerCostume;
	}
}
