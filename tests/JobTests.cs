/*
 * Side-job tests played on a real scene. StartWithJob waits for the job rows, overwrites all three
 * jobs with a known setup and redraws them. Each test then drives progress, collection or refresh
 * through JobManager and the row buttons, and checks the PlayerDatabase fields and row texts. The
 * reward-kind test instead rerolls one standalone Job hundreds of times on a first frame, under a
 * fixed seed, before and after equipment is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("Host")]
public class JobTests
{
	/// <summary>
	/// The started game with its three job rows drawn, the first one set to the given job.
	/// </summary>
	static Engine StartWithJob(GameHost game, Job.enumJobName name, int max, int progress, int reward, float size)
	{
		// After one and a half seconds of play the job list is expected to hold three jobs, which
		// the assertion below checks before any of them is edited.
		game.Run("wait 1.5");
		Engine engine = game.Engine;
		List<Job> jobs = engine.pdb.ArrayJob;
		Assert.Equal(3, jobs.Count);
		// Every job is first reset to FinishOtherJob with a goal of 3, so the rows after the first
		// have a known state that counts finished jobs.
		foreach (Job other in jobs)
		{
			other.jobName = Job.enumJobName.FinishOtherJob;
			other.maxProgressNumber = 3;
			other.currentProgressNumber = 0;
		}
		jobs[0].jobName = name;
		jobs[0].maxProgressNumber = max;
		jobs[0].currentProgressNumber = progress;
		jobs[0].whatReward = reward;
		jobs[0].rewardMultiplier = size;
		// The rows are redrawn from the edited data, so texts such as "10/10" read the values set
		// here.
		JobManager.sharedJobManager.RefreshTabJobs();
		return engine;
	}

	[Fact]
	public void ProgressStopsAtTheGoalAndOnlyAFullJobPaysOut()
	{
		using GameHost game = new GameHost();
		// Goal 10, progress 8, reward kind 1, multiplier 7; the payout check below expects this
		// job to pay 7 diamonds.
		Engine engine = StartWithJob(game, Job.enumJobName.BeatEnemies, 10, 8, 1, 7);
		PrefabJob row = engine.ArrayPrefabJob[0];
		Job job = engine.pdb.ArrayJob[0];
		int diamonds = engine.pdb.playerDiamond;

		JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatEnemies, 1);
		// At 9 of 10 the collect button pays nothing and leaves the progress as it is.
		row.ButtonClick("ButtonCollectReward");
		Assert.Equal(9, job.currentProgressNumber);
		Assert.Equal(diamonds, engine.pdb.playerDiamond);

		// 9 + 5 is held at the goal of 10.
		JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatEnemies, 5);
		Assert.Equal(10, job.currentProgressNumber);
		Assert.Equal("10/10", row.TextProgress.text);

		row.ButtonClick("ButtonCollectReward");
		Assert.Equal(1, engine.pdb.achievementJobFinish);
		// This takes the first side-job achievement with a goal of at most 1, the one that
		// finishing a single job should clear.
		Achievement firstJob = engine.pdb.ArrayAchievement.Find(a => a.numberUsedAchievement == Achievement.enumNumberUsed.achievementClearSideJob && a.goalNumber <= 1);
		Assert.True(firstJob.cleared);
		// Diamonds rise by the job's 7 plus that achievement's own reward.
		Assert.Equal(diamonds + 7 + firstJob.diamondReward, engine.pdb.playerDiamond);
		Assert.Equal(0, job.currentProgressNumber);
		// The two other jobs count the finished one.
		Assert.Equal(1, engine.pdb.ArrayJob[1].currentProgressNumber);
		Assert.Equal(1, engine.pdb.ArrayJob[2].currentProgressNumber);
	}

	[Fact]
	public void RefreshWaitsForItsCooldownUnlessAVideoIsWatched()
	{
		using GameHost game = new GameHost();
		Engine engine = StartWithJob(game, Job.enumJobName.BeatEnemies, 50, 1, 0, 30);
		game.Run("wait 3");
		PrefabJob row = engine.ArrayPrefabJob[0];
		Job job = engine.pdb.ArrayJob[0];

		row.ButtonClick("ButtonRefresh");
		Assert.Equal(0, job.currentProgressNumber);
		// The stamp is in minutes from Misc.GetCurrentMinutes; the one-minute range allows for a
		// minute boundary between the click and the check.
		Assert.InRange(engine.pdb.cooldownRefreshJob, Misc.GetCurrentMinutes() - 1, Misc.GetCurrentMinutes());

		// Within the hour: no refresh, the help with the minutes left and the video button.
		job.currentProgressNumber = 1;
		row.ButtonClick("ButtonRefresh");
		Assert.Equal(1, job.currentProgressNumber);
		Assert.Contains("60 minutes", engine.popupInfoText.TextInfo.text);
		Assert.True(engine.popupInfoText.ButtonRefreshSideJob.activeInHierarchy);

		// The video button refreshes despite the normal cooldown and stamps its own cooldown
		// field.
		engine.popupInfoText.ButtonClick("ButtonRefreshSideJob");
		Assert.Equal(0, job.currentProgressNumber);
		Assert.InRange(engine.pdb.cooldownRefreshJobWatchAds, Misc.GetCurrentMinutes() - 1, Misc.GetCurrentMinutes());

		// The video refresh has its own cooldown.
		game.Run("wait 3");
		job.currentProgressNumber = 1;
		row.ButtonClick("ButtonRefresh");
		Assert.Equal(1, job.currentProgressNumber);
		Assert.False(engine.popupInfoText.ButtonRefreshSideJob.activeInHierarchy);

		// The stamp is set one minute past the normal cooldown, so the next press refreshes even
		// though the video cooldown is still running.
		engine.pdb.cooldownRefreshJob = Misc.GetCurrentMinutes() - Tuning.maxCooldownButtonRefreshJob - 1;
		row.ButtonClick("ButtonRefresh");
		Assert.Equal(0, job.currentProgressNumber);
	}

	[Fact]
	public void RewardKindsFollowTheUnlockedFeatures()
	{
		using GameHost game = GameHost.FirstFrame();
		Engine engine = game.Engine;
		// Seeding after FirstFrame replaces the GameHost seed, so the 600 rolls repeat exactly.
		Random.InitState(3);
		HashSet<int> rewards = new HashSet<int>();
		HashSet<Job.enumJobName> names = new HashSet<Job.enumJobName>();
		Job job = new Job(engine);
		for (int i = 0; i < 300; i++)
		{
			job.refreshJob(engine);
			rewards.Add(job.whatReward);
			names.Add(job.jobName);
			Assert.True(job.maxProgressNumber >= 1 && job.rewardMultiplier >= 1);
			Assert.DoesNotContain("xxx", job.GetDescription());
		}
		// Refine stones and crafting wait for the equipment tab.
		Assert.Equal(new HashSet<int> { 0, 1 }, rewards);
		Assert.DoesNotContain(Job.enumJobName.EquipmentCraft, names);

		// The sets keep growing across both loops, so the seven names count everything seen over
		// the 600 rolls.
		engine.pdb.hasUnlockedEquipments = true;
		for (int i = 0; i < 300; i++)
		{
			job.refreshJob(engine);
			rewards.Add(job.whatReward);
			names.Add(job.jobName);
		}
		Assert.Equal(new HashSet<int> { 0, 1, 2 }, rewards);
		Assert.Equal(7, names.Count);
	}
}
