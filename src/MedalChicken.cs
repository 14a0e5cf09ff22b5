/*
 * Chicken Medal: a common Livestock-set medal with default attack and cost and four skills in
 * slots zero to three.
 */
using UnityEngine;

[System.Serializable]
public class MedalChicken : Medal 
{
	public MedalChicken()
	{
		nama = "Chicken Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Livestock;

		// Livestock gets no guardian attack bonus, but its level-up costs take the Poultry
		// discount.
		medalSkill[0] = new Skill(Skill.SkillType.EnhancedWeapons);
		medalSkill[1] = new Skill(Skill.SkillType.FarmInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.HighHeat);
		medalSkill[3] = new Skill(Skill.SkillType.Fortune);

		imageName = "medal/medal_chicken";
	}
}
