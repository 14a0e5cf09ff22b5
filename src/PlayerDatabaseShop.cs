public partial class PlayerDatabase
{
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
