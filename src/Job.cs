using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One side job: a count to reach and the reward for reaching it. Saved in pdb.ArrayJob, so it
/// keeps no reference to the engine; the engine is only read while a new job is drawn.
/// </summary>
[System.Serializable]
public class Job
{
	public enum enumJobName
	{
		BeatEnemies		,
		BeatBosses		,
		BeatTreasureChest	,
		DoCriticalDamage	,
		LevelUpMedal		,
		EquipmentCraft		,
		FinishOtherJob		,
	}

	public enumJobName	jobName;
	public int		currentProgressNumber	= 0;
	public int		maxProgressNumber	= 1;
	/// <summary>
	/// 0 gold, 1 diamonds, 2 refine stones.
	/// </summary>
	public int		whatReward		= 0;
	/// <summary>
	/// Gold: how many enemies' worth of gold at the current stage. Diamonds and refine stones: how
	/// many.
	/// </summary>
	public float		rewardMultiplier	= 1f;

	public Job(Engine engine)
	{
		refreshJob(engine);
	}

	/// <summary>
	/// Draws a new job in place of this one, starting from 0 progress. Crafting jobs and refine
	/// stones only come once equipment is unlocked; diamonds and stones grow with the stage.
	/// </summary>
	public void refreshJob(Engine engine)
	{
		PlayerDatabase pdb = engine.pdb;

		List<enumJobName> arrayName = new List<enumJobName>();
		arrayName.Add(enumJobName.BeatEnemies);
		arrayName.Add(enumJobName.BeatBosses);
		arrayName.Add(enumJobName.BeatTreasureChest);
		arrayName.Add(enumJobName.DoCriticalDamage);
		arrayName.Add(enumJobName.LevelUpMedal);
		arrayName.Add(enumJobName.FinishOtherJob);
		if (pdb.hasUnlockedEquipments)
		{
			arrayName.Add(enumJobName.EquipmentCraft);
		}
		jobName = arrayName[Random.Range(0, arrayName.Count)];

		currentProgressNumber = 0;
		// Range(min, max) leaves max out: BeatEnemies asks 30 to 80.
		if (jobName == enumJobName.BeatEnemies)
		{
			maxProgressNumber = Random.Range(30, 81);
		}
		else if (jobName == enumJobName.BeatBosses || jobName == enumJobName.BeatTreasureChest)
		{
			maxProgressNumber = Random.Range(2, 6);
		}
		else if (jobName == enumJobName.DoCriticalDamage)
		{
			maxProgressNumber = Random.Range(20, 51);
		}
		else if (jobName == enumJobName.LevelUpMedal)
		{
			maxProgressNumber = Random.Range(3, 9);
		}
		else if (jobName == enumJobName.EquipmentCraft)
		{
			maxProgressNumber = 1;
		}
		else
		{
			maxProgressNumber = Random.Range(2, 5);
		}

		int stage = pdb.playerCurrentStage;
		int roll = Random.Range(0, 100);
		if (roll < 20)
		{
			whatReward = 1;
			rewardMultiplier = Random.Range(3, 8) + stage / 25;
		}
		else if (roll < 40 && pdb.hasUnlockedEquipments)
		{
			whatReward = 2;
			rewardMultiplier = Random.Range(1, 4) + stage / 50;
		}
		else
		{
			whatReward = 0;
			// The gold is counted in enemies of the current stage, so it keeps up with progress.
			rewardMultiplier = Random.Range(20, 41);
		}
	}

	/// <summary>
	/// The job's text with its goal in place of "xxx", e.g. "Defeat 50 enemies".
	/// </summary>
	public string GetDescription()
	{
		string text = LanguageManager.GetStringUI("Job" + jobName.ToString());
		return text.Replace("xxx", maxProgressNumber.ToString());
	}
}
