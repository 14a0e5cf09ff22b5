using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The save: everything BossManager writes to disk. A new game starts on stage 1, step 1.
/// </summary>
[System.Serializable]
public class PlayerDatabase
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
	/// Seconds per attack.
	/// </summary>
	public float getPlayerAttackSpeed(Engine engine)
	{
		return Tuning.attackSpeed / getPercentageAttackSpeed(engine);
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

	#region Medal
	/// <summary>
	/// Strength of the timed skills Roar, Power Surge and Enhanced Weapons as a fraction (0.5 is
	/// +50%). Engine counts their durations down and zeroes these when they end; the durations are
	/// not saved, so neither are these.
	/// </summary>
	[System.NonSerialized] public float skillRoarNumber;
	[System.NonSerialized] public float skillPowersurgeNumber;
	[System.NonSerialized] public float skillEnhancedWeaponsNumber;

	/// <summary>
	/// A new medal of a random kind. Engine.AddMedal stacks it onto a medal of the same name.
	/// </summary>
	public Medal GetRandomMedalLoot()
	{
		int pick = Random.Range(0, Tuning.medalKinds.Length);
		return (Medal)System.Activator.CreateInstance(Tuning.medalKinds[pick]);
	}

	/// <summary>
	/// The owned medal of that name (Medal.nama), or null when the player has none.
	/// </summary>
	public Medal getMedalByName(string what)
	{
		foreach(Medal m in ArrayMedal)
		{
			if(m.nama == what)
			{
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// The sum of a passive skill's number over the active medals (the first six, the medal rows);
	/// unlearned skills give 0.
	/// </summary>
	public float getSkillNumberAccumulative(Skill.SkillType what)
	{
		float temp = 0;
		for(int i = 0; i < ArrayMedal.Count && i < 6; i++)
		{
			Skill s = ArrayMedal[i].getSkill(what);
			if(s != null)
			{
				temp += s.getSkillNumber();
			}
		}
		return temp;
	}
	#endregion

	#region Guardian
	public double_evrac playerRebirthToken = 0;
	public int rebirthCounter = 0;
	public List<Guardian> ArrayGuardian = new List<Guardian>();

	/// <summary>
	/// Effect number of the owned guardian of that kind at its level, 0 when not owned.
	/// </summary>
	public float getGuardianNumberAccumulative(Guardian.EnumGuardianType what)
	{
		foreach(Guardian g in ArrayGuardian)
		{
			if(g.guardianType == what)
				return g.getGuardianNumber(g.level);
		}
		return 0;
	}

	/// <summary>
	/// 5 x (owned + 1)^2 tokens: 5 for the first guardian, 20 for the second, 605 for the last.
	/// </summary>
	public double_evrac getCostSummonGuardian()
	{
		int next = ArrayGuardian.Count + 1;
		return 5 * next * next;
	}
	#endregion

	#region Achievement
	public List<Achievement> ArrayAchievement = NewArrayAchievement();
	/// <summary>
	/// The achievement tab stays locked until the first achievement is cleared.
	/// </summary>
	public bool hasUnlockedAchievements = false;

	static List<Achievement> NewArrayAchievement()
	{
		List<Achievement> temp = new List<Achievement>();
		int count = System.Enum.GetValues(typeof(Achievement.enumAchievement)).Length;
		for(int i = 0; i < count; i++)
		{
			temp.Add(new Achievement((Achievement.enumAchievement)i));
		}
		return temp;
	}

	public Achievement getAchievement(Achievement.enumAchievement what)
	{
		foreach(Achievement a in ArrayAchievement)
		{
			if(a.achievementType == what)
				return a;
		}
		return null;
	}

	/// <summary>
	/// Clears, once each, every achievement of this counter whose goal number has reached: its
	/// diamonds are added and its toast shown (a later one in the same call replaces the toast).
	/// </summary>
	public void TryClearAchievement(Achievement.enumNumberUsed counter, double_evrac number, Engine engine)
	{
		bool anyCleared = false;
		foreach(Achievement a in ArrayAchievement)
		{
			if(!a.cleared && a.numberUsedAchievement == counter && number >= a.goalNumber)
			{
				a.cleared = true;
				anyCleared = true;
				engine.AddDiamond(a.diamondReward);
				engine.popupAchievementClear.ShowPopup(a);
			}
		}
		if(anyCleared)
		{
			if(!hasUnlockedAchievements)
			{
				hasUnlockedAchievements = true;
				engine.RefreshBottomTab();
			}
			engine.RefreshTabAchievement();
		}
	}
	#endregion

	#region Equipment
	// Four slots; an empty slot holds an Equipment with no name.
	public Equipment[] arrayEquipment = { new Equipment(), new Equipment(), new Equipment(), new Equipment() };
	public List<Equipment> arrayInventoryEquipment = new List<Equipment>();

	// Seconds (Misc.GetCurrentSeconds) when crafting started; 0 when nothing is crafting.
	public int craftingTimeStart = 0;
	public int craftingHour = 0;
	public int craftingTimeMaximumSeconds = 0;
	public int achievementEquipmentCrafted = 0;

	public bool hasUnlockedEquipments = false;

	public List<Costume> ArrayCostume = new List<Costume>() { new Costume() };
	public Costume playerCostume;

	/// <summary>
	/// Summed percent (seconds for BossTimer) of a stat over the equipped items. The blunt set adds
	/// to GoldPlus and the pocket set to AttackSpeed.
	/// </summary>
	public float getEquipmentStats(Equipment.enumStatsSkill what)
	{
		float temp = 0;
		foreach(Equipment current in arrayEquipment){
			if(current != null){
				temp += current.getStats(what);
			}
		}
		if(what == Equipment.enumStatsSkill.GoldPlus){
			temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setBluntWeapon,Tuning.bluntWeaponSetBonus);
		}
		else if(what == Equipment.enumStatsSkill.AttackSpeed){
			temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setPocketWeapon,Tuning.pocketWeaponSetBonus);
		}
		return temp;
	}

	/// <summary>
	/// ATK percent from equipment: the equipped items (raised by Enhanced Weapons while it lasts),
	/// the sharp set bonus and the Weaponry skill.
	/// </summary>
	public float getAttackEquipment()
	{
		float temp = 0;
		foreach(Equipment current in arrayEquipment){
			if(current != null){
				temp += current.getAttack(false);
			}
		}
		temp += temp*skillEnhancedWeaponsNumber;
		temp += getEquipmentSetBonus(Equipment.enumWeaponSet.setSharpWeapon,Tuning.sharpWeaponSetBonus);
		temp += getSkillNumberAccumulative(Skill.SkillType.Weaponry);
		return temp;
	}

	/// <summary>
	/// The bonus table is read at the count of equipped items of the set, less one: two sharp
	/// items read sharpWeaponSetBonus[1].
	/// </summary>
	private float getEquipmentSetBonus(Equipment.enumWeaponSet set, int[] bonus)
	{
		int count = 0;
		foreach(Equipment current in arrayEquipment){
			if(current != null && current.getWeaponSet(this) == set){
				count ++;
			}
		}
		if(count <= 0){
			return 0;
		}
		return bonus[count - 1];
	}

	/// <summary>
	/// Items first, best rarity then highest level; refine stones last, all together.
	/// </summary>
	public void ReorderEquipment()
	{
		List<Equipment> sorted = arrayInventoryEquipment.OrderBy(e => e.isRefineStone).ThenByDescending(e => e.rarity).ThenByDescending(e => e.level).ToList();
		arrayInventoryEquipment.Clear();
		arrayInventoryEquipment.AddRange(sorted);
	}

	public void AddRefineStone(int number)
	{
		for(int i = 0; i < number; i ++){
			Equipment stone = new Equipment();
			stone.nama = "Refine Stone";
			stone.SpriteName = "equipment/refine_stone";
			stone.isRefineStone = true;
			arrayInventoryEquipment.Add(stone);
		}
	}

	/// <summary>
	/// The costume worn; the first one owned until the player picks another.
	/// </summary>
	public Costume getPlayerCostume()
	{
		if(playerCostume == null){
			playerCostume = ArrayCostume[0];
		}
		return playerCostume;
	}
	#endregion

	#region Job
	/// <summary>
	/// The three side jobs, filled by JobManager.Ctr.
	/// </summary>
	public List<Job> ArrayJob = new List<Job>();
	/// <summary>
	/// Set by ProgressMiniStage once the stage reaches Tuning.levelReqJob.
	/// </summary>
	public bool hasUnlockedJob = false;
	/// <summary>
	/// Misc.GetCurrentMinutes() of the last free refresh; 0 when never used.
	/// </summary>
	public int cooldownRefreshJob = 0;
	/// <summary>
	/// Misc.GetCurrentMinutes() of the last refresh after a video; 0 when never used.
	/// </summary>
	public int cooldownRefreshJobWatchAds = 0;
	public int achievementJobFinish = 0;
	#endregion

	#region Shop
	/// <summary>
	/// ATK x2 bought with diamonds; read in Medal.getAttackAtLevel.
	/// </summary>
	public bool shopAtkMultiplier = false;
	/// <summary>
	/// Enemy gold x2 bought with diamonds; read in getMonsterGoldPlus.
	/// </summary>
	public bool shopGoldMultiplier = false;
	/// <summary>
	/// ATK x2 bought with money; read in Medal.getAttackAtLevel.
	/// </summary>
	public bool cashDoubleATK = false;
	/// <summary>
	/// Misc.GetCurrentSeconds() when the ATK video was watched, 0 when no boost runs. The boost
	/// lasts Tuning.durationATKAds seconds.
	/// </summary>
	public int ads_double_attack = 0;
	/// <summary>
	/// Misc.GetCurrentSeconds() when the gold video was watched, 0 when no boost runs. The boost
	/// lasts Tuning.durationGoldAds seconds.
	/// </summary>
	public int ads_double_gold = 0;
	/// <summary>
	/// Misc.GetCurrentSeconds() when the diamond video was watched; 0 when never.
	/// </summary>
	public int shopCooldownWatchVideo = 0;

	/// <summary>
	/// True while the gold video boost runs. A boost whose time is over is cleared here, as the
	/// shop tab's countdown does, so it ends even while the shop is closed.
	/// </summary>
	public bool GetIsGoldAdsActive()
	{
		if (ads_double_gold > 0 && Misc.GetCurrentSeconds() - ads_double_gold > Tuning.durationGoldAds)
		{
			ads_double_gold = 0;
		}
		return ads_double_gold > 0;
	}

	/// <summary>
	/// True while the ATK video boost runs; cleared like the gold boost, which also ends the
	/// hero's particle (HeroPrefab watches ads_double_attack).
	/// </summary>
	public bool GetIsAtkAdsActive()
	{
		if (ads_double_attack > 0 && Misc.GetCurrentSeconds() - ads_double_attack > Tuning.durationATKAds)
		{
			ads_double_attack = 0;
		}
		return ads_double_attack > 0;
	}
	#endregion
}
