/*
 * Cow Medal: a common Livestock-set medal with default attack and cost and four skills, leaving
 * six slots null.
 */
using UnityEngine;

[System.Serializable]
public class MedalCow : Medal 
{
	public MedalCow()
	{
		nama = "Cow Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Livestock;

		// DoubleSalary in slot 0 subtracts its number flat from the active cooldown in
		// getSkillActiveMaxCooldown.
		medalSkill[0] = new Skill(Skill.SkillType.DoubleSalary);
		medalSkill[1] = new Skill(Skill.SkillType.FarmInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.FastCheck);
		medalSkill[3] = new Skill(Skill.SkillType.LongLifespan);

		imageName = "medal/medal_cow";
	}
}
