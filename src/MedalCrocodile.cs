/*
 * Crocodile Medal: a common Predator-set medal with default attack and cost and four skills in the
 * first slots.
 */
using UnityEngine;

[System.Serializable]
public class MedalCrocodile : Medal 
{
	public MedalCrocodile()
	{
		// Medal matches this exact name to apply skillPowersurgeNumber, so renaming it drops that
		// bonus.
		nama = "Crocodile Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Predator;

		medalSkill[0] = new Skill(Skill.SkillType.PowerSurge);
		medalSkill[1] = new Skill(Skill.SkillType.HunterInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.MonsterKiller);
		medalSkill[3] = new Skill(Skill.SkillType.LongLifespan);

		imageName = "medal/medal_crocodile";
	}
}
