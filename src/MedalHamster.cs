/*
 * Hamster Medal: a common HomePet-set medal with default attack and cost and skills in the first
 * four slots.
 */
using UnityEngine;

[System.Serializable]
public class MedalHamster : Medal 
{
	public MedalHamster()
	{
		nama = "Hamster Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.HomePet;

		medalSkill[0] = new Skill(Skill.SkillType.Automatron);
		medalSkill[1] = new Skill(Skill.SkillType.BasicInstinct);
		// LowMaintenance discounts this medal's own level-up cost by its percent, within the 80%
		// cap.
		medalSkill[2] = new Skill(Skill.SkillType.LowMaintenance);
		medalSkill[3] = new Skill(Skill.SkillType.Fortune);

		imageName = "medal/medal_hamster";
	}
}
