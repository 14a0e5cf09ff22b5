/*
 * Lion Medal: a common Predator-set medal with default attack and cost and four skills, with the
 * other slots null.
 */
using UnityEngine;

[System.Serializable]
public class MedalLion : Medal 
{
	public MedalLion()
	{
		nama = "Lion Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Predator;

		// Predator attack takes Artemis bonuses, the Roar fraction and the HunterInstinct percent.
		medalSkill[0] = new Skill(Skill.SkillType.Roar);
		medalSkill[1] = new Skill(Skill.SkillType.HunterInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.FastReflex);
		medalSkill[3] = new Skill(Skill.SkillType.WeakSpot);

		imageName = "medal/medal_lion";
	}
}
