public partial class Tuning
{
	#region Job
	public static int levelReqJob = 15;
	/// <summary>
	/// Minutes between free refreshes of a side job.
	/// </summary>
	public static int maxCooldownButtonRefreshJob = 60;
	/// <summary>
	/// Minutes between refreshes after a video.
	/// </summary>
	public static int maxCooldownButtonRefreshJobWatchAds = 30;
	#endregion
}
