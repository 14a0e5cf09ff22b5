using System.Collections.Generic;

public partial class PlayerDatabase
{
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
}
