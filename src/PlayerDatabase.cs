using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The save: everything BossManager writes to disk. A new game starts on stage 1, step 1.
/// The other parts keep their members in PlayerDatabase partial files.
/// </summary>
[System.Serializable]
public partial class PlayerDatabase
{
	#region Progress
	public double_evrac playerGold 			= 0;
	public int 		playerDiamond 			= 0;
	public int 		playerCurrentStage 		= 1;
	/// <summary>
	/// Step 1 to 9 are enemies, step 10 the boss.
	/// </summary>
	public int 		playerCurrentMiniStage 	= 1;
	/// <summary>
	/// Off after a lost boss fight: the hero stays on step 9 until Fight Boss.
	/// </summary>
	public bool 	autoProgress 			= true;
	/// <summary>
	/// Medals won from bosses, not yet opened.
	/// </summary>
	public int 		playerMedalLoot 		= 0;
	/// <summary>
	/// The first six are the active medals, one for each medal row.
	/// </summary>
	public List<Medal> ArrayMedal 			= new List<Medal>();
	/// <summary>
	/// Misc.GetCurrentMinutes() of the last save or pause; 0 for a game never saved.
	/// </summary>
	public int 		last_played_time 		= 0;
	public string 	activeTab 				= string.Empty;

	public enum enumLocation
	{
		Forest		,
		OldTemple	,
		Plain		,
		ColdLand	,
		City		,
	}
	/// <summary>
	/// Each location lasts Tuning.stagePerLocation stages, then the next comes; after City the
	/// Forest again.
	/// </summary>
	public enumLocation playerLocation
	{
		get { return (enumLocation)(((playerCurrentStage - 1) / Tuning.stagePerLocation) % 5); }
	}
	#endregion

	#region Achievement counters
	public int 		achievementBeatBosses 	= 0;
	public int 		achievementBeatEnemies 	= 0;
	public double_evrac achievementCollectGold = 0;
	public int 		achievementCriticalDone = 0;
	public int 		achievementHighestStage = 1;
	public int 		achievementMedalLevelUP = 0;
	public int 		achievementUseSkills 	= 0;
	#endregion

	#region Tutorial
	public bool 	tutorial_first_cleared 	= false;
	public bool 	tutorial_upgrade 		= false;
	public bool 	tutorial_use_skill 		= false;
	public bool 	tutorial_loseboss 		= false;
	public bool 	tutorial_7medals 		= false;
	public bool 	tutorial_rebirth 		= false;
	public bool 	tutorial_guardian 		= false;
	public bool 	tutorial_equipment 		= false;
	public bool 	tutorial_job 			= false;
	public bool 	tutorial_refine_stone 	= false;
	#endregion

	#region Option
	public bool 	optionMusic 			= true;
	public bool 	optionSFX 				= true;
	public bool 	optionParticle 			= true;
	public bool 	optionShowNumber 		= true;
	public bool 	optionSaveOnline 		= true;
	public bool 	optionOfflineMode 		= true;
	/// <summary>
	/// 0 buys one level, 1 five levels, 2 as many as the gold covers.
	/// </summary>
	public int 		optionMedalLevelup 		= 0;
	public bool 	hasRateApps 			= false;
	#endregion

	#region Attack
	/// <summary>
	/// Sum of the active medals' attack, taken by CalculateNewAttack.
	/// </summary>
	double_evrac 	playerDamage 			= 0;
	/// <summary>
	/// The timed skill numbers the sum was taken with.
	/// </summary>
	double 			attackRoarNumber, attackPowersurgeNumber, attackEnhancedWeaponsNumber;
	#endregion

	public bool getAutoProgress()
	{
		return autoProgress;
	}
	public void setAutoProgress(bool what)
	{
		autoProgress = what;
	}

	/// <summary>
	/// HP of the enemy now due: it grows with the stage and a little with each step; the boss on
	/// step 10 has Tuning.bossHPMultiplier times as much.
	/// </summary>
	public double_evrac getEnemyHP()
	{
		double_evrac growth = Tuning.enemyHPGrowth;
		double_evrac temp = (growth^(playerCurrentStage-1)) * Tuning.enemyBaseHP;
		temp *= 1 + (playerCurrentMiniStage-1)*Tuning.enemyHPStep;
		if(playerCurrentMiniStage >= 10)
		{
			temp *= Tuning.bossHPMultiplier;
		}
		temp.Round();
		return temp;
	}
	public double_evrac enemyHP
	{
		get { return getEnemyHP(); }
	}

	/// <summary>
	/// The next step; after the boss (step 10), step 1 of the next stage, which may change the
	/// location and unlock a tab. One tab unlocks per stage, so its tutorial is not hidden by
	/// another's.
	/// </summary>
	public void ProgressMiniStage(Engine engine)
	{
		playerCurrentMiniStage++;
		if(playerCurrentMiniStage > 10)
		{
			playerCurrentMiniStage = 1;
			playerCurrentStage++;
			if(playerCurrentStage > achievementHighestStage)
			{
				achievementHighestStage = playerCurrentStage;
				TryClearAchievement(Achievement.enumNumberUsed.achievementHighestStage, achievementHighestStage, engine);
			}
			if(!hasUnlockedJob && playerCurrentStage >= Tuning.levelReqJob)
			{
				hasUnlockedJob = true;
				engine.RefreshBottomTab();
				if(!tutorial_job)
				{
					engine.popupTutorial.ShowPopup("job");
				}
			}
			else if(!hasUnlockedEquipments && achievementHighestStage >= Tuning.levelReqEquipmentSlot1)
			{
				hasUnlockedEquipments = true;
				engine.RefreshBottomTab();
				if(!tutorial_equipment)
				{
					engine.popupTutorial.ShowPopup("equipment");
				}
			}
			engine.RefreshBackground();
		}
	}

	/// <summary>
	/// Sums the attack of the active medals (the first six) for getPlayerDamage. Call it after
	/// anything that changes a medal's attack.
	/// </summary>
	public void CalculateNewAttack()
	{
		double_evrac temp = 0;
		for(int i = 0; i < ArrayMedal.Count && i < 6; i++)
		{
			temp += ArrayMedal[i].getAttack(this);
		}
		playerDamage = temp;
		attackRoarNumber = skillRoarNumber;
		attackPowersurgeNumber = skillPowersurgeNumber;
		attackEnhancedWeaponsNumber = skillEnhancedWeaponsNumber;
	}

	/// <summary>
	/// Damage of one hit: the active medals' attack, doubled while the ATK video boost runs.
	/// </summary>
	public double_evrac getPlayerDamage()
	{
		// Engine.Update zeroes a timed skill's number when it runs out without asking for a new
		// sum, so the sum is taken again when those numbers differ from the ones it was taken with.
		if(attackRoarNumber != skillRoarNumber || attackPowersurgeNumber != skillPowersurgeNumber || attackEnhancedWeaponsNumber != skillEnhancedWeaponsNumber)
		{
			CalculateNewAttack();
		}
		double_evrac temp = playerDamage;
		if(GetIsAtkAdsActive())
		{
			temp *= 2;
		}
		return temp;
	}

	/// <summary>
	/// Seconds per attack. Each call is one attack, so it uses up one Rapid Attack.
	/// </summary>
	public float getPlayerAttackSpeed(Engine engine)
	{
		float temp = Tuning.attackSpeed / getPercentageAttackSpeed(engine);
		if(engine.skillRapidAttackCount > 0)
		{
			engine.skillRapidAttackCount--;
		}
		return temp;
	}

	/// <summary>
	/// Attack speed against the base, 1 being 100%: Fast Reflex and equipment add their percent,
	/// Gallop and Rapid Attack their number while they run.
	/// </summary>
	public float getPercentageAttackSpeed(Engine engine)
	{
		float temp = 1;
		temp += getSkillNumberAccumulative(Skill.SkillType.FastReflex)/100f;
		temp += getEquipmentStats(Equipment.enumStatsSkill.AttackSpeed)/100f;
		if(engine.skillGallopDuration > 0)
		{
			temp += engine.skillGallopNumber;
		}
		if(engine.skillRapidAttackCount > 0)
		{
			temp += engine.skillRapidAttackNumber;
		}
		return temp;
	}

	/// <summary>
	/// Out of 1000: 25 is 2.5%; each percent of Lucky Seven and equipment adds 10.
	/// </summary>
	public int getPlayerCriticalChance()
	{
		float temp = Tuning.criticalChance;
		temp += getSkillNumberAccumulative(Skill.SkillType.LuckySeven)*10;
		temp += getEquipmentStats(Equipment.enumStatsSkill.CriticalChance)*10;
		return (int)temp;
	}

	/// <summary>
	/// Multiplier of a critical hit: 2 is double damage.
	/// </summary>
	public float getPlayerCriticalDamage()
	{
		float temp = Tuning.criticalDamage;
		temp += getSkillNumberAccumulative(Skill.SkillType.WeakSpot)/100f;
		temp += getEquipmentStats(Equipment.enumStatsSkill.CriticalDamage)/100f;
		return temp;
	}

	/// <summary>
	/// Multiplier of enemy gold: 1 is 100%. The shop's gold boost doubles it.
	/// </summary>
	public float getMonsterGoldPlus()
	{
		float temp = 1;
		temp += getSkillNumberAccumulative(Skill.SkillType.RichieRich)/100f;
		temp += getGuardianNumberAccumulative(Guardian.EnumGuardianType.Plutus)/100f;
		temp += getEquipmentStats(Equipment.enumStatsSkill.GoldPlus)/100f;
		if(shopGoldMultiplier)
		{
			temp *= 2;
		}
		return temp;
	}

	/// <summary>
	/// Extra damage against bosses, or other enemies: 0.25 is +25%.
	/// </summary>
	public float getBossKiller()
	{
		return getSkillNumberAccumulative(Skill.SkillType.BossKiller)/100f;
	}
	public float getMonsterKiller()
	{
		return getSkillNumberAccumulative(Skill.SkillType.MonsterKiller)/100f;
	}

	/// <summary>
	/// Percent chance that an enemy is a treasure chest.
	/// </summary>
	public int getTreasureChestChance()
	{
		return Tuning.treasureChestChance + (int)getSkillNumberAccumulative(Skill.SkillType.TreasureHunter);
	}

	/// <summary>
	/// Multiplier of a treasure chest's gold, on top of Tuning.TreasureChestGoldMultiplier.
	/// </summary>
	public float getTreasureChestGoldPlus()
	{
		return 1 + getSkillNumberAccumulative(Skill.SkillType.FarmInstinct)/100f;
	}

	/// <summary>
	/// Percent chance that a boss of every fifth stage drops a medal.
	/// </summary>
	public int getChanceDropMedal()
	{
		return Tuning.chanceDropMedal + (int)getSkillNumberAccumulative(Skill.SkillType.Tracking);
	}

	/// <summary>
	/// Seconds to beat a boss.
	/// </summary>
	public float getBossTimer()
	{
		float temp = Tuning.bossTimer;
		temp += getSkillNumberAccumulative(Skill.SkillType.Constitution);
		temp += getGuardianNumberAccumulative(Guardian.EnumGuardianType.Chronos);
		temp += getEquipmentStats(Equipment.enumStatsSkill.BossTimer);
		return temp;
	}

	/// <summary>
	/// Out of 10000: the chance of 10x gold; each percent adds 100.
	/// </summary>
	public int getFortunaChance()
	{
		float temp = getSkillNumberAccumulative(Skill.SkillType.Fortune)*100;
		temp += getGuardianNumberAccumulative(Guardian.EnumGuardianType.Fortuna)*100;
		return (int)temp;
	}

	/// <summary>
	/// Multiplier of offline gold: 1.5 is +50%.
	/// </summary>
	public float getOfflineGoldBonus()
	{
		float temp = 1;
		temp += getSkillNumberAccumulative(Skill.SkillType.OfflineCable)/100f;
		temp += getGuardianNumberAccumulative(Guardian.EnumGuardianType.Hestia)/100f;
		temp += getEquipmentStats(Equipment.enumStatsSkill.OfflineGold)/100f;
		return temp;
	}
}
