/*
 * Sheep Medal: a common Livestock-set medal with default attack and cost and four skills, leaving
 * the rest null.
 */
using UnityEngine;

[System.Serializable]
public class MedalSheep : Medal 
{
	public MedalSheep()
	{
		nama = "Sheep Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Livestock;

		medalSkill[0] = new Skill(Skill.SkillType.CheatDay);
		medalSkill[1] = new Skill(Skill.SkillType.FarmInstinct);
		// Poultry's summed percent discounts Livestock level-up costs, within the shared 80% cap.
		medalSkill[2] = new Skill(Skill.SkillType.Poultry);
		medalSkill[3] = new Skill(Skill.SkillType.Impatient);

		imageName = "medal/medal_sheep";
	}
}
