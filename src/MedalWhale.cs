/*
 * Whale Medal: a common Gigantic-set medal with default attack and cost and four skills, with six
 * slots left null.
 */
using UnityEngine;

[System.Serializable]
public class MedalWhale : Medal 
{
	public MedalWhale()
	{
		nama = "Whale Medal";
		attack 	= Tuning.commonDefaultAttack;
		cost 	= Tuning.commonDefaultCost;
		baseCost = cost;
		aspd 	= 0.0f;
		goldPlus = 0;
		criticalChance = 0.0f;
		criticalDamage = 0.0f;
		medalRarity = Medal.rarity.Common;
		medalSet = Medal.enumMedalSet.Gigantic;

		// ChestCaller in slot 0 subtracts its number flat from the active cooldown after any
		// Henmez cut.
		medalSkill[0] = new Skill(Skill.SkillType.ChestCaller);
		medalSkill[1] = new Skill(Skill.SkillType.HunterInstinct);
		medalSkill[2] = new Skill(Skill.SkillType.RichieRich);
		medalSkill[3] = new Skill(Skill.SkillType.TreasureHunter);

		imageName = "medal/medal_whale";
	}
}
