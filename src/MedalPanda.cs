/*
 * Panda Medal: a common Herbivore-set medal with default attack and cost and four skills in the
 * first slots.
 */
using UnityEngine;

[System.Serializable]
public class MedalPanda : Medal 
{
	public MedalPanda()
	{
		nama = "Panda Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Herbivore;

		medalSkill[0] = new Skill(Skill.SkillType.BigPunch);
		medalSkill[1] = new Skill(Skill.SkillType.BasicInstinct);
		// LowMaintenance discounts this medal's cost, and Herbivore costs also take the summed
		// Babysitter percent, both within the 80% cap.
		medalSkill[2] = new Skill(Skill.SkillType.LowMaintenance);
		medalSkill[3] = new Skill(Skill.SkillType.Babysitter);

		imageName = "medal/medal_panda";
	}
}
