using UnityEngine;

/// <summary>
/// One skill of a medal. Slot 0 of a medal holds its active skill (used from the skill button, with
/// a cooldown); the other slots hold passive skills, which work while the medal is active.
/// </summary>
[System.Serializable]
public class Skill
{
	public enum SkillType
	{
		// Active
		HeavyHit		,
		RapidAttack		,
		Automatron		,
		EasterEgg		,
		Gallop			,
		BigPunch		,
		MidasTouch		,
		Roar			,
		EagleEye		,
		PowerSurge		,
		Bite			,
		Stomp			,
		StealGold		,
		ChestCaller		,
		HugeImpact		,
		CheatDay		,
		DoubleSalary	,
		EnhancedWeapons	,
		Smelting		,
		Mimicry			,
		// Passive
		FirstStrike		,
		SecondHand		,
		FastCheck		,
		Impatient		,
		BasicInstinct	,
		HunterInstinct	,
		LowMaintenance	,
		Babysitter		,
		Poultry			,
		HighHeat		,
		LongLifespan	,
		WeakSpot		,
		RichieRich		,
		FastReflex		,
		FarmInstinct	,
		Fortune			,
		MonsterKiller	,
		BossKiller		,
		LuckySeven		,
		Constitution	,
		OfflineCable	,
		Tracking		,
		TreasureHunter	,
		Weaponry		,
	}

	public SkillType	skillType;
	/// <summary>
	/// The English name, also the key of its texts: skillName and skillName + " Desc".
	/// </summary>
	public string		skillName;
	public string		skillIconImage;
	public int			skillLevel;
	public int			skillMaxLevel;
	public float		skillCooldown;
	public float		skillMaxCooldown;

	// The skill number is numberBase at level 1 and grows by numberPerLevel each level after.
	float numberBase;
	float numberPerLevel;

	/// <summary>
	/// Active skills: name, max level, number at level 1, number added per level, cooldown in
	/// seconds. Passive skills: name, number per level. What each number means is in the skill's
	/// description (English.txt); the readers are Engine.ActivateSkill, Engine, Medal and the
	/// PlayerDatabase getters.
	/// </summary>
	public Skill(SkillType _type)
	{
		skillType = _type;
		skillIconImage = "skill/skill_" + _type.ToString().ToLower();

		switch(_type)
		{
			case SkillType.HeavyHit:		setActive("Heavy Hit",			10, 500, 100, 30);	break;
			case SkillType.RapidAttack:		setActive("Rapid Attack",		10, 100, 20, 40);	break;
			case SkillType.Automatron:		setActive("Automatron",			10, 10, 2, 120);	break;
			case SkillType.EasterEgg:		setActive("Easter Egg",			10, 100, 20, 60);	break;
			case SkillType.Gallop:			setActive("Gallop",				10, 50, 10, 60);	break;
			case SkillType.BigPunch:		setActive("Big Punch",			10, 100, 25, 45);	break;
			case SkillType.MidasTouch:		setActive("Midas Touch",		10, 500, 100, 45);	break;
			case SkillType.Roar:			setActive("Roar",				10, 50, 10, 60);	break;
			case SkillType.EagleEye:		setActive("Eagle Eye",			10, 100, 20, 60);	break;
			case SkillType.PowerSurge:		setActive("Power Surge",		10, 100, 25, 60);	break;
			case SkillType.Bite:			setActive("Bite",				10, 300, 50, 30);	break;
			case SkillType.Stomp:			setActive("Stomp",				10, 300, 50, 30);	break;
			// Tenths of a percent of the enemy's gold stolen by each hit (shown as yyy%).
			case SkillType.StealGold:		setActive("Steal Gold",			10, 50, 10, 60);	break;
			case SkillType.ChestCaller:		setActive("Chest Caller",		10, 0, 15, 300);	break;
			case SkillType.HugeImpact:		setActive("Huge Impact",		10, 10, 2, 60);		break;
			case SkillType.CheatDay:		setActive("Cheat Day",			10, 30, 5, 60);		break;
			case SkillType.DoubleSalary:	setActive("Double Salary",		10, 0, 30, 600);	break;
			case SkillType.EnhancedWeapons:	setActive("Enhanced Weapons",	10, 50, 10, 60);	break;
			case SkillType.Smelting:		setActive("Smelting",			10, 0, 30, 600);	break;
			// Uses the last skill again with its own number, so it has nothing to level.
			case SkillType.Mimicry:			setActive("Mimicry",			1, 0, 0, 90);		break;

			case SkillType.FirstStrike:		setPassive("First Strike",		20);	break;
			case SkillType.SecondHand:		setPassive("Second Hand",		2);		break;
			case SkillType.FastCheck:		setPassive("Fast Check",		1);		break;
			case SkillType.Impatient:		setPassive("Impatient",			0.1f);	break;
			case SkillType.BasicInstinct:	setPassive("Basic Instinct",	10);	break;
			case SkillType.HunterInstinct:	setPassive("Hunter Instinct",	15);	break;
			case SkillType.LowMaintenance:	setPassive("Low Maintenance",	3);		break;
			case SkillType.Babysitter:		setPassive("Babysitter",		2);		break;
			case SkillType.Poultry:			setPassive("Poultry",			2);		break;
			case SkillType.HighHeat:		setPassive("High Heat",			3);		break;
			case SkillType.LongLifespan:	setPassive("Long Lifespan",		5);		break;
			case SkillType.WeakSpot:		setPassive("Weak Spot",			10);	break;
			case SkillType.RichieRich:		setPassive("Richie Rich",		10);	break;
			case SkillType.FastReflex:		setPassive("Fast Reflex",		3);		break;
			case SkillType.FarmInstinct:	setPassive("Farm Instinct",		20);	break;
			case SkillType.Fortune:			setPassive("Fortune",			0.2f);	break;
			case SkillType.MonsterKiller:	setPassive("Monster Killer",	10);	break;
			case SkillType.BossKiller:		setPassive("Boss Killer",		10);	break;
			case SkillType.LuckySeven:		setPassive("Lucky Seven",		1);		break;
			case SkillType.Constitution:	setPassive("Constitution",		1);		break;
			case SkillType.OfflineCable:	setPassive("Offline Cable",		10);	break;
			case SkillType.Tracking:		setPassive("Tracking",			2);		break;
			case SkillType.TreasureHunter:	setPassive("Treasure Hunter",	1);		break;
			case SkillType.Weaponry:		setPassive("Weaponry",			10);	break;
		}
	}

	/// <summary>
	/// An active skill starts learned (level 1), as Medal.ResetMedal sets it again.
	/// </summary>
	void setActive(string _name, int _maxLevel, float _base, float _perLevel, float _cooldown)
	{
		skillName = _name;
		skillMaxLevel = _maxLevel;
		numberBase = _base;
		numberPerLevel = _perLevel;
		skillMaxCooldown = _cooldown;
		skillLevel = 1;
	}

	/// <summary>
	/// A passive skill starts unlearned (level 0) and gives _perLevel for each level.
	/// </summary>
	void setPassive(string _name, float _perLevel)
	{
		skillName = _name;
		skillMaxLevel = 10;
		numberBase = _perLevel;
		numberPerLevel = _perLevel;
	}

	/// <summary>
	/// The skill's number at its level. A skill not learned gives 0, unless showNotLearned asks
	/// for the number it would have at level 1 (the medal info popup shows that).
	/// </summary>
	public float getSkillNumber(bool showNotLearned = false)
	{
		int lvl = skillLevel;
		if(lvl <= 0)
		{
			if(!showNotLearned)
			{
				return 0;
			}
			lvl = 1;
		}
		float temp = numberBase + numberPerLevel*(lvl-1);
		// Rounded so that steps of 0.1 show as 0.3, not 0.3000001.
		return (float)System.Math.Round(temp, 2);
	}

	/// <summary>
	/// Counts the cooldown down with game time; it stops at or below 0 (ready).
	/// </summary>
	public void CallForUpdateGame()
	{
		if(skillCooldown > 0)
		{
			skillCooldown -= Time.deltaTime;
		}
	}
}
