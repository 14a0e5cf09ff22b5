/*
 * Medal holds one medal's level, stack, set and up to ten skills, and prices and scores it against
 * a PlayerDatabase. getAttackAtLevel stacks multipliers from level, tier, guardians, skills, set
 * count, equipment, rebirth tokens, costumes and shop flags, and getLevelUPcost applies a
 * three-segment exponential with capped discounts. Under option 2, getCostUpgrade must run first,
 * because it writes levelupOption3, which LevelUP and getAttackNextLevelWithBonus then read.
 */
using UnityEngine;

[System.Serializable]
public class Medal 
{
	public string 	nama;
	public int		stack				= 1		;
	public int		level				= 0		;
	public double_evrac	attack;
	protected double_evrac cost;
	public double_evrac baseCost;
	public float	aspd				=0.0f	;
	public int 		goldPlus			= 0		;
	public float	criticalChance 		= 0.0f	;
	public float 	criticalDamage 		= 0.0f	;
	public enum		rarity
	{
		Common 		,
		Rare 		,
		Epic 		,
		Legendary	,
	}
	public rarity 	medalRarity 		= Medal.rarity.Common;
	public enum		enumMedalSet
	{
		HomePet		,
		Herbivore	,
		Predator	,
		Gigantic	,
		Livestock	,
		Mythical	,
	};

	public enumMedalSet medalSet = Medal.enumMedalSet.HomePet;

	/// <summary>
	/// Empty slots stay null and lookups skip them, but getSkillActiveMaxCooldown reads slot 0
	/// without a check.
	/// </summary>
	public Skill[]	medalSkill					= new Skill[10];
	public int 		skillPointAvailable 		= 0;
	
	public string 	imageName;
	public string[] skillImageName				= new string[10];

	public int 		popupSkillSelected;

	/// <summary>
	/// The number of levels option 2 buys, written only by getCostUpgrade; it stays 0 until that
	/// runs.
	/// </summary>
	private int levelupOption3 = 0;

	public Medal()
	{
		
	}
	public double_evrac getAttackAtLevel(PlayerDatabase pdb,int whatlevel)
	{
		double_evrac tempAttack = (attack*(whatlevel+1));//Ini atkDapatDariLevelMedal
		double_evrac tierMultiplier = 1.0f;
		int dibagi = whatlevel/Tuning.lvlMultiplier;
		double_evrac power =1.4;
		// Since the factor starts at 1, the minus one cancels, leaving 1.4 to the power of the
		// tier: tier 2 gives 1.96.
		tierMultiplier+= (power^dibagi)-1.0f;//Ini multiplier dapat dari level medal
		tempAttack *= tierMultiplier;

		// getLevelDisplay is the tier plus one, so every 50 displayed tiers doubles again: 50 to
		// 99 gives x2, 100 to 149 gives x4, 150 to 199 gives x8.
		int temp = getLevelDisplay(whatlevel);
		
		int doublings = temp/50;
		if(doublings>0)
		{
			double_evrac plus = 2.0f;
			tempAttack*=(plus^doublings);
		}
		// Guardian counts act as percents for four sets, and Livestock and Mythical get none; a
		// count of 20 adds 20%.
		if(medalSet == Medal.enumMedalSet.HomePet)//*Count Multiplier
		{
			float atkPlus = (pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Ares)/100.0f);
			tempAttack = tempAttack + (tempAttack*atkPlus);
		}
		if(medalSet == Medal.enumMedalSet.Herbivore) {
			float atkPlus = (pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Cupid)/100.0f);
			tempAttack = tempAttack + (tempAttack*atkPlus);
		}
		if(medalSet == Medal.enumMedalSet.Predator) {
			float atkPlus = (pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Artemis)/100.0f);
			tempAttack = tempAttack + (tempAttack*atkPlus);
		}
		if(medalSet == Medal.enumMedalSet.Gigantic) {
			float atkPlus = (pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Atlas)/100.0f);
			tempAttack = tempAttack + (tempAttack*atkPlus);
		}
		
		Skill basic = getSkill(Skill.SkillType.BasicInstinct);
		if(basic != null)//Tambah atkPlus dari skillBasicInstinct
		{
			tempAttack += tempAttack*(basic.getSkillNumber(false)/100.0f);
		}
		
		Skill hunter = getSkill(Skill.SkillType.HunterInstinct);
		if(hunter != null)//Tambah atkPlus dari skillHunterInstinct
		{
			tempAttack += tempAttack*(hunter.getSkillNumber(false)/100.0f);
		}
		
		// Counts every medal in ArrayMedal with this set, including this one when it is in that
		// list.
		int count = 0;
		foreach(Medal temp1 in pdb.ArrayMedal)
		{
			if (temp1.medalSet == medalSet)
			{
				count ++;
			}
		}
		// The set multiplier becomes an added fraction, so a factor of 1.5 adds 50%.
		tempAttack += tempAttack * (Tuning.getSetBonusMultiplier(count) - 1);
		
		float atkPlusEquipment = pdb.getAttackEquipment() / 100f;
		tempAttack += tempAttack*atkPlusEquipment;//Tambah atkEquipment
		
		// Rebirth tokens divided by ten give the added fraction: 5 tokens add 50%.
		float petPlus = (float)(pdb.playerRebirthToken/10)._Value;
		tempAttack += tempAttack * petPlus;//Tambah atkRebirthToken
		
		tempAttack += tempAttack * ((stack-1) * Tuning.multiplierDamageStack);

		int rankCount = pdb.ArrayCostume.Count;
		// Each costume after the first adds 10%, so four costumes add 0.3.
		if (rankCount > 1)
		{
			float plusPointRank = rankCount - 1;
			plusPointRank /= 10.0f;
			tempAttack += tempAttack*plusPointRank;
		}

		if (pdb.shopAtkMultiplier)
		{
			tempAttack *= 2;
		}
		if (pdb.cashDoubleATK)
		{
			tempAttack *= 2;
		}
		// Roar's number is used as a fraction, not a percent, and only on Predator medals.
		if (pdb.skillRoarNumber > 0 && medalSet == Medal.enumMedalSet.Predator)
		{
			tempAttack += tempAttack*pdb.skillRoarNumber;
		}
		// The match is on the display name, so this applies only while nama is exactly the string
		// MedalCrocodile sets.
		if (pdb.skillPowersurgeNumber > 0 && nama == "Crocodile Medal")
		{
			tempAttack += tempAttack*pdb.skillPowersurgeNumber;
		}

		tempAttack.normalized(false);
		tempAttack.Round();

		return tempAttack;
	}
	public void CallForUpdateGame()
	{
		foreach(Skill s in medalSkill){
			if (s != null)
				s.CallForUpdateGame();
		}
	}
	public double_evrac getAttack(PlayerDatabase pdb)
	{
		return getAttackAtLevel(pdb,level);
	}
	/// <summary>
	/// Returns the gain, not the total: attack after the step the current option takes, minus
	/// attack now. Under option 2 a zero levelupOption3 gives zero.
	/// </summary>
	public double_evrac getAttackNextLevelWithBonus(PlayerDatabase pdb)
	{
		double_evrac temp = getAttackAtLevel(pdb,level);
		if(pdb.optionMedalLevelup == 0) {
			temp = getAttackAtLevel(pdb,level + 1) - temp;
		} else if(pdb.optionMedalLevelup == 1) {
			temp = getAttackAtLevel(pdb,level + 5) - temp;
		} else {
			temp = getAttackAtLevel(pdb,level + levelupOption3) - temp;
		}
		return temp;
	}
	/// <summary>
	/// Option 0 grants a skill point and job credit only on reaching a multiple of lvlMultiplier.
	/// Option 1 grants exactly one per five levels. Option 2 steps one level at a time with the
	/// option 0 check, and other values change nothing.
	/// </summary>
	public void LevelUP(PlayerDatabase pdb)
	{
		if(pdb.optionMedalLevelup == 0) {
			level++;
			if( (level%Tuning.lvlMultiplier) == 0){
				skillPointAvailable ++;
				JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.LevelUpMedal, 1);
			}
		} else if(pdb.optionMedalLevelup == 1){
			level += 5;
			skillPointAvailable ++;
			JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.LevelUpMedal, 1);
		} else if(pdb.optionMedalLevelup == 2){
			for(int i = 0;i < levelupOption3;i++){
				level++;
				if( (level%Tuning.lvlMultiplier) == 0){
					skillPointAvailable ++;
					JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.LevelUpMedal, 1);
				}
			}
		}
	}
	public double_evrac getLevelUPcost(int whatlevel, PlayerDatabase pdb)
	{
		double_evrac temp = 0;
		// Growth per level is 1.14 up to 300, then 1.125 up to 1000, then 1.115. Each segment
		// continues from the last endpoint, so level 301 costs baseCost times 1.14^300 times
		// 1.125.
		if(whatlevel <= 300) {
			double_evrac x1 = 1.140;
			temp = baseCost*(x1^whatlevel);
		} else if(whatlevel <= 1000) {
			double_evrac x1 = 1.140;
			double_evrac x2 = 1.125f;
			temp = baseCost*(x1^300);
			temp *= (x2^(whatlevel-300));
		} else {
			double_evrac x1 = 1.140;
			double_evrac x2 = 1.125f;
			double_evrac x3 = 1.115;
			temp = baseCost*(x1^300)*(x2^700);
			temp *= (x3^(whatlevel-1000));
		}
		// Discounts add up, and the sum is capped at 80%: percents of 30, 40 and 20 sum to 0.9 and
		// become 0.8, leaving 20% of the cost.
		float percentdisc = 0;
		Skill t = getSkill(Skill.SkillType.LowMaintenance);
		if(t!=null)
		{
			percentdisc+= t.getSkillNumber(false)/100.0f;
		}
		float babysitterPercent = pdb.getSkillNumberAccumulative(Skill.SkillType.Babysitter);
		if(babysitterPercent>0 && medalSet == Medal.enumMedalSet.Herbivore)
		{
			percentdisc+=babysitterPercent/100.0f;
		}
		float poultryPercent = pdb.getSkillNumberAccumulative(Skill.SkillType.Poultry);
		if(poultryPercent>0 && medalSet == Medal.enumMedalSet.Livestock)
		{
			percentdisc+=poultryPercent/100.0f;
		}
		float tenjinPercent = pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Tenjin);
		percentdisc+=tenjinPercent/100.0f;
		if(percentdisc>=0.8f)
		{	percentdisc = 0.8f;
		}
		temp-=temp*percentdisc;

		temp.Round();

		return temp;
	}
	
	/// <summary>
	/// Option 0 prices the current level alone. Option 1 sums the five levels that LevelUP's +5
	/// crosses. Option 2 buys as many levels as playerGold covers.
	/// </summary>
	public double_evrac getCostUpgrade(PlayerDatabase pdb)
	{
		double_evrac temp = getLevelUPcost(level,pdb);
		int t = level;
		if(pdb.optionMedalLevelup == 1) {
			temp += getLevelUPcost(level+1,pdb);
			temp += getLevelUPcost(level+2,pdb);
			temp += getLevelUPcost(level+3,pdb);
			temp += getLevelUPcost(level+4,pdb);
		} else if(pdb.optionMedalLevelup == 2) {
			bool state = true;
			int tick = 1000;
			// Starting at level 10, if gold covers levels 10 and 11 but not 12, t stops at 12 and
			// levelupOption3 becomes 2. The current level's cost is included even when gold falls
			// short, and after 1000 affordable steps levelupOption3 becomes 1000.
			while(state && tick > 0){
				t++;
				double_evrac nextOne = getLevelUPcost(t,pdb);
				if(pdb.playerGold >= nextOne + temp){
					temp += nextOne;
				} else {
					levelupOption3 = t-level;
					if(levelupOption3 < 1){
						levelupOption3 = 1;
					}
					state = false;
				}
				tick--;
			}
			if(tick <= 0){
				levelupOption3 = 1000;
			}
		}
		
		return temp;
	}
	
	public float getSkillActiveMaxCooldown(PlayerDatabase pdb)
	{
		// Henmez cuts the cooldown by a percent, and three skill types then subtract their own
		// number flat: 60 with Henmez 10 gives 54 before that subtraction.
		float temp = medalSkill[0].skillMaxCooldown;
		float tempPlus = pdb.getGuardianNumberAccumulative(Guardian.EnumGuardianType.Henmez);
		if(tempPlus > 0)
			temp -= temp*(tempPlus/100.0f);
		if(medalSkill[0].skillType == Skill.SkillType.ChestCaller || medalSkill[0].skillType == Skill.SkillType.Smelting || medalSkill[0].skillType == Skill.SkillType.DoubleSalary)
		{
			float plus = medalSkill[0].getSkillNumber(false);
			temp-=plus;
		}
		return temp;
	}
	
	public Skill getSkill(Skill.SkillType what)
	{
		foreach(Skill s in medalSkill)
		{
			if(s!=null)
				if(s.skillType == what)
					return s;
		}
		
		return null;
	}
	public int getLevelDisplay()
	{
		return getLevelDisplay (level);
	}
	/// <summary>
	/// Tier plus one: integer division floors, so levels below lvlMultiplier show 1 and level
	/// lvlMultiplier shows 2.
	/// </summary>
	public int getLevelDisplay(int whatlevel)
	{
		int temp = whatlevel;
		float temp2 = temp/Tuning.lvlMultiplier;
		temp = (int)Mathf.Floor(temp2);
		temp++;
		return temp;
	}
	/// <summary>
	/// Stack and set stay as they are; skills with a cooldown restart at level 1 and the rest at 0.
	/// </summary>
	public void ResetMedal()
	{
		level = 0;
		cost = baseCost;
		skillPointAvailable = 0;
		foreach(Skill s in medalSkill)
		{
			if(s!=null)
			{
				if(s.skillMaxCooldown > 0)
				{
					s.skillLevel = 1;
					s.skillCooldown = 0;
				}
				else
				{
					s.skillLevel = 0;
					s.skillCooldown = 0;
				}
			}
		}
	}
}
