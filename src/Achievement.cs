[System.Serializable]
public class Achievement
{
	public enum enumNumberUsed
	{
		achievementBeatBosses		,
		achievementBeatEnemies		,
		achievementCollectGold		,
		achievementHaveMedal		,
		achievementHighestStage		,
		achievementMedalLevelUP		,
		achievementUseSkills		,
		rebirthCounter				,
		achievementClearSideJob		,
		achievementCraftEquipment	,
	}

	/// <summary>
	/// Counter by counter in the order of enumNumberUsed, each with as many steps as its row of
	/// tableGoal holds (93 in all; Engine.RefreshTabAchievement casts 0 to 92).
	/// </summary>
	public enum enumAchievement
	{
		BeatBosses1, BeatBosses2, BeatBosses3, BeatBosses4, BeatBosses5, BeatBosses6, BeatBosses7, BeatBosses8, BeatBosses9, BeatBosses10,
		BeatEnemies1, BeatEnemies2, BeatEnemies3, BeatEnemies4, BeatEnemies5, BeatEnemies6, BeatEnemies7, BeatEnemies8, BeatEnemies9, BeatEnemies10,
		CollectGold1, CollectGold2, CollectGold3, CollectGold4, CollectGold5, CollectGold6, CollectGold7, CollectGold8, CollectGold9, CollectGold10, CollectGold11,
		HaveMedal1, HaveMedal2, HaveMedal3, HaveMedal4, HaveMedal5, HaveMedal6, HaveMedal7, HaveMedal8, HaveMedal9, HaveMedal10,
		HighestStage1, HighestStage2, HighestStage3, HighestStage4, HighestStage5, HighestStage6, HighestStage7, HighestStage8, HighestStage9, HighestStage10,
		MedalLevelUP1, MedalLevelUP2, MedalLevelUP3, MedalLevelUP4, MedalLevelUP5, MedalLevelUP6, MedalLevelUP7, MedalLevelUP8, MedalLevelUP9, MedalLevelUP10,
		UseSkills1, UseSkills2, UseSkills3, UseSkills4, UseSkills5, UseSkills6, UseSkills7, UseSkills8, UseSkills9,
		Rebirth1, Rebirth2, Rebirth3, Rebirth4, Rebirth5, Rebirth6, Rebirth7, Rebirth8, Rebirth9, Rebirth10,
		ClearSideJob1, ClearSideJob2, ClearSideJob3, ClearSideJob4, ClearSideJob5, ClearSideJob6, ClearSideJob7,
		CraftEquipment1, CraftEquipment2, CraftEquipment3, CraftEquipment4, CraftEquipment5, CraftEquipment6,
	}

	/// <summary>
	/// The rising goals of each counter, one row a counter in the order of enumNumberUsed.
	/// </summary>
	public static readonly double[][] tableGoal =
	{
		new double[] {10, 25, 50, 100, 250, 500, 1000, 2500, 5000, 10000},
		new double[] {100, 500, 1000, 5000, 10000, 50000, 100000, 500000, 1000000, 5000000},
		new double[] {1e3, 1e6, 1e9, 1e12, 1e15, 1e18, 1e21, 1e24, 1e27, 1e30, 1e33},
		new double[] {2, 3, 4, 5, 6, 8, 10, 13, 16, 20},
		new double[] {10, 25, 50, 100, 150, 200, 300, 500, 750, 1000},
		new double[] {10, 25, 50, 100, 250, 500, 1000, 2500, 5000, 10000},
		new double[] {10, 50, 100, 250, 500, 1000, 2500, 5000, 10000},
		new double[] {1, 2, 3, 5, 10, 15, 20, 30, 50, 100},
		new double[] {1, 5, 10, 25, 50, 100, 250},
		new double[] {1, 5, 10, 25, 50, 100},
	};

	public enumAchievement achievementType;
	public string 	nama;
	public bool		cleared		= false;
	public double_evrac	goalNumber;
	public int		diamondReward;
	public enumNumberUsed numberUsedAchievement;

	/// <summary>
	/// nama is the enum name, the key of its English name ("BeatBosses1") and of its text
	/// ("BeatBosses1 Desc"). Step n (from 1) of a counter gives 5 x n diamonds.
	/// </summary>
	public Achievement(enumAchievement _type)
	{
		achievementType = _type;
		nama = _type.ToString();
		int step = (int)_type;
		int row = 0;
		while(step >= tableGoal[row].Length)
		{
			step -= tableGoal[row].Length;
			row++;
		}
		numberUsedAchievement = (enumNumberUsed)row;
		goalNumber = tableGoal[row][step];
		diamondReward = 5 * (step + 1);
	}

	public string SpriteName
	{
		get { return "achievement/" + numberUsedAchievement.ToString(); }
	}
}
