public partial class Tuning
{
	#region Shop
	/// <summary>
	/// Seconds a video boost lasts.
	/// </summary>
	public static int durationATKAds = 600;
	public static int durationGoldAds = 14400;
	/// <summary>
	/// Diamonds for the diamond video; it can be watched again after 30 minutes.
	/// </summary>
	public static int diamondWatchAds = 10;
	/// <summary>
	/// Diamond prices of the shop rows.
	/// </summary>
	public static int priceShopAtkMultiplier = 1000;
	public static int priceShopGoldMultiplier = 800;
	public static int priceShopCostumeBlueJacket = 500;
	#endregion
}
