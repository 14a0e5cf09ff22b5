/*
 * Parrot Medal: a common HomePet-set medal with default attack and cost and four skills, with six
 * slots left null.
 */
using UnityEngine;

[System.Serializable]
public class MedalParrot : Medal 
{
	public MedalParrot()
	{
		nama = "Parrot Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.HomePet;

		// HomePet attack grows with Ares guardians, and BasicInstinct in slot 1 adds its percent.
		medalSkill[0] = new Skill(Skill.SkillType.Mimicry);
		medalSkill[1] = new Skill(Skill.SkillType.BasicInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.Tracking);
		medalSkill[3] = new Skill(Skill.SkillType.TreasureHunter);

		imageName = "medal/medal_parrot";
	}
}
