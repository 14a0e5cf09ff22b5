using UnityEngine;

/// <summary>
/// A crafted item or a refine stone. An item has ATK % that grows with its level, a prefix that
/// carries one combat stat and a suffix that carries one utility stat. An empty slot is an
/// Equipment with no name.
/// </summary>
[System.Serializable]
public class Equipment
{
	public string 	nama				= "";
	public string 	SpriteName			= "";
	public int		level				= 1;
	public int		exp					= 0;
	public int		maxExp				= Tuning.equipmentMaxExp;
	public bool		isRefineStone		= false;
	public float	attackPerLevel		= 0;

	public enum		enumRarity
	{
		Common		,
		Rare		,
		Epic		,
		Legendary	,
	}
	public enumRarity rarity			= Equipment.enumRarity.Common;

	public enum		enumWeaponSet
	{
		setLocked		,
		setBluntWeapon	,
		setSharpWeapon	,
		setPocketWeapon	,
	}
	public enumWeaponSet weaponSet		= Equipment.enumWeaponSet.setLocked;

	public enum		enumStatsSkill
	{
		CraftingTime	,
		RebirthPoint	,
		GoldPlus		,
		CriticalChance	,
		CriticalDamage	,
		AttackSpeed		,
		BossTimer		,
		OfflineGold		,
	}
	public enumStatsSkill statsPrefix;
	public float	valuePrefix			= 0;
	public enumStatsSkill statsSuffix;
	public float	valueSuffix			= 0;

	// Exp of the refine materials chosen but not yet applied; never saved.
	[System.NonSerialized]
	private int		refineExp			= 0;

	// Three items of each set; the set is the index divided by 3, plus 1.
	static readonly string[] arrayNama = {
		"Hammer", "Mace", "Frying Pan",
		"Sword", "Axe", "Spear",
		"Dagger", "Shuriken", "Slingshot",
	};
	// Prefixes carry the combat stats, suffixes the others.
	static readonly enumStatsSkill[] arrayStatsPrefix = {
		enumStatsSkill.GoldPlus, enumStatsSkill.CriticalChance, enumStatsSkill.CriticalDamage, enumStatsSkill.AttackSpeed,
	};
	static readonly string[] arrayNamePrefix = { "Greedy", "Lucky", "Brutal", "Swift" };
	static readonly enumStatsSkill[] arrayStatsSuffix = {
		enumStatsSkill.CraftingTime, enumStatsSkill.RebirthPoint, enumStatsSkill.BossTimer, enumStatsSkill.OfflineGold,
	};
	static readonly string[] arrayNameSuffix = { "of the Smith", "of Rebirth", "of Patience", "of Dreams" };
	// Text keys of the stats, in the order of enumStatsSkill.
	static readonly string[] arrayStatsName = {
		"Crafting Time", "Rebirth Point", "Monster Gold", "Critical Chance",
		"Critical Damage", "Attack Speed", "Boss Timer", "Offline Gold",
	};

	/// <summary>
	/// A new item. The rarity is rolled on the chance table of the crafting hours: 8 hours gives
	/// better odds than 4, and 4 better than 1.
	/// </summary>
	public void ctr(Engine engine, int craftingHour)
	{
		int[] chance = Tuning.craftingChanceHour1;
		if(craftingHour >= 8){
			chance = Tuning.craftingChanceHour8;
		}
		else if(craftingHour >= 4){
			chance = Tuning.craftingChanceHour4;
		}
		int roll = Random.Range(0,100);
		int total = 0;
		for(int i = 0; i < chance.Length; i ++){
			total += chance[i];
			if(roll < total){
				rarity = (enumRarity)i;
				break;
			}
		}

		int index = Random.Range(0,arrayNama.Length);
		nama = arrayNama[index];
		SpriteName = "equipment/" + nama.ToLower().Replace(" ","_");
		weaponSet = (enumWeaponSet)(index/3 + 1);
		attackPerLevel = Tuning.equipmentAttackPerLevel[(int)rarity];

		RandomizePrefixSuffix();
	}

	/// <summary>
	/// New prefix and suffix stats; their values follow the rarity (Legendary has four times the
	/// Common value).
	/// </summary>
	public void RandomizePrefixSuffix()
	{
		statsPrefix = arrayStatsPrefix[Random.Range(0,arrayStatsPrefix.Length)];
		valuePrefix = Tuning.equipmentStatsValue[(int)statsPrefix] * ((int)rarity + 1);
		statsSuffix = arrayStatsSuffix[Random.Range(0,arrayStatsSuffix.Length)];
		valueSuffix = Tuning.equipmentStatsValue[(int)statsSuffix] * ((int)rarity + 1);
	}

	public string GetName()
	{
		if(string.IsNullOrEmpty(nama)){
			return "";
		}
		if(isRefineStone){
			return LanguageManager.GetStringUI(nama);
		}
		return LanguageManager.GetStringUI(getNamePrefix()) + " " + LanguageManager.GetStringUI(nama) + " " + LanguageManager.GetStringUI(getNameSuffix());
	}

	private string getNamePrefix()
	{
		return arrayNamePrefix[System.Array.IndexOf(arrayStatsPrefix,statsPrefix)];
	}

	private string getNameSuffix()
	{
		return arrayNameSuffix[System.Array.IndexOf(arrayStatsSuffix,statsSuffix)];
	}

	public Color getRarityColor()
	{
		if(isRefineStone){
			return new Color(0.2f,1f,0.3f);
		}
		if(rarity == Equipment.enumRarity.Rare){
			return new Color(0.32f,0.68f,1f);
		}
		if(rarity == Equipment.enumRarity.Epic){
			return new Color(0.75f,0.4f,1f);
		}
		if(rarity == Equipment.enumRarity.Legendary){
			return new Color(1f,0.65f,0.15f);
		}
		return Color.white;
	}

	/// <summary>
	/// With useRefineExp true, the exp of the chosen materials counts: each maxExp of exp is one
	/// level.
	/// </summary>
	public int getLevel(bool useRefineExp)
	{
		return level + getTotalExp(useRefineExp)/maxExp;
	}

	/// <summary>
	/// Exp toward the next level, below maxExp.
	/// </summary>
	public int getExp(bool useRefineExp)
	{
		return getTotalExp(useRefineExp)%maxExp;
	}

	private int getTotalExp(bool useRefineExp)
	{
		return useRefineExp ? exp + refineExp : exp;
	}

	/// <summary>
	/// ATK % of this item alone: attackPerLevel for each level.
	/// </summary>
	public float getAttack(bool useRefineExp)
	{
		return attackPerLevel * getLevel(useRefineExp);
	}

	/// <summary>
	/// The percent (seconds for BossTimer) this item gives to a stat; 0 if it does not carry it.
	/// </summary>
	public float getStats(enumStatsSkill what)
	{
		float temp = 0;
		if(statsPrefix == what){
			temp += valuePrefix;
		}
		if(statsSuffix == what){
			temp += valueSuffix;
		}
		return temp;
	}

	/// <summary>
	/// The set counts only from stage levelReqEquipmentSet on; empty slots and refine stones
	/// have none.
	/// </summary>
	public enumWeaponSet getWeaponSet(PlayerDatabase pdb)
	{
		if(isRefineStone || string.IsNullOrEmpty(nama) || pdb.achievementHighestStage < Tuning.levelReqEquipmentSet){
			return Equipment.enumWeaponSet.setLocked;
		}
		return weaponSet;
	}

	/// <summary>
	/// One line for ATK, one for each stat. enhancedWeapons is pdb.skillEnhancedWeaponsNumber, the
	/// fraction Enhanced Weapons adds to the items' ATK while it lasts.
	/// </summary>
	public string getInfoString(bool useRefineExp, float enhancedWeapons = 0)
	{
		if(isRefineStone){
			return LanguageManager.GetStringUI("Refine Stone Desc");
		}
		float atk = getAttack(useRefineExp);
		atk += atk*enhancedWeapons;
		string temp = LanguageManager.GetStringUI("ATK") + " +" + atk + "%";
		temp += "\n" + getStatsString(statsPrefix,valuePrefix);
		temp += "\n" + getStatsString(statsSuffix,valueSuffix);
		return temp;
	}

	private string getStatsString(enumStatsSkill what, float value)
	{
		string temp = LanguageManager.GetStringUI(arrayStatsName[(int)what]);
		temp += (what == Equipment.enumStatsSkill.CraftingTime ? " -" : " +") + value;
		if(what == Equipment.enumStatsSkill.BossTimer){
			return temp + " " + LanguageManager.GetStringUI("sec");
		}
		return temp + "%";
	}

	/// <summary>
	/// Exp this item gives when used up as a refine material.
	/// </summary>
	public int getRefineExpValue()
	{
		if(isRefineStone){
			return Tuning.refineExpStone;
		}
		return Tuning.refineExpEquipment[(int)rarity] * level;
	}

	public void addMaterial(Equipment what, PlayerDatabase pdb)
	{
		refineExp += what.getRefineExpValue();
	}

	public void removeMaterial(Equipment what, PlayerDatabase pdb)
	{
		refineExp -= what.getRefineExpValue();
	}

	public void clearRefineMaterial()
	{
		refineExp = 0;
	}

	/// <summary>
	/// Applies the chosen materials' exp: every full maxExp is one level, the rest stays as exp.
	/// </summary>
	public void ProcessRefineMaterial()
	{
		int temp = exp + refineExp;
		level += temp/maxExp;
		exp = temp%maxExp;
		refineExp = 0;
	}
}
