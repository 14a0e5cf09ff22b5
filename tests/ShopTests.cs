/*
 * Shop tests. Pressing the buy buttons alone credits nothing. The credit comes when the
 * purchaser's ProcessPurchase receives the product id, the same way the store reports a payment.
 * The ATK multiplier is instead paid in diamonds, and the two video boosts lapse once their start
 * stamps are older than their durations.
 */
using Xunit;

[Collection("Host")]
public class ShopTests
{
	[Fact]
	public void PacksCountOnlyOncePaid()
	{
		using GameHost game = GameHost.Playing();
		PlayerDatabase pdb = game.Engine.pdb;
		// These clicks only start purchases, so neither the diamonds nor the doubled ATK is
		// credited yet.
		game.Run("click ButtonTabShop\nclick ButtonDiamondTab\nclick ButtonBuy100Diamonds\nclick ButtonInappTab\nclick ShopCashDoubleATK/ButtonBuy");
		Assert.Equal(0, pdb.playerDiamond);
		Assert.False(pdb.cashDoubleATK);

		// Where the store reports them paid.
		game.Engine.purchaser.ProcessPurchase("diamonds_100");
		Assert.Equal(100, pdb.playerDiamond);
		game.Engine.purchaser.ProcessPurchase("double_atk");
		// The paid pack doubles the starting ATK from 5 to 10, as the popup title shows.
		Assert.Equal("10", pdb.getPlayerDamage().print());
		Assert.Equal("OWNED", game.Text("ShopCashDoubleATK/TextPrice"));
		Assert.Contains("5 -> 10", game.Text("PopupGetDiamond/TextTitle"));
	}

	[Fact]
	public void TheAtkMultiplierIsBoughtWithDiamondsOnlyWhenTheyCoverThePrice()
	{
		using GameHost game = GameHost.Playing();
		game.Run("click ButtonTabShop\nclick ButtonInappTab");
		PlayerDatabase pdb = game.Engine.pdb;
		Assert.Equal("1000", game.Text("ShopAtkMultiplier/TextPrice"));

		// With 0 diamonds the buy is refused and a floating text says so.
		game.Run("click ShopAtkMultiplier/ButtonBuy");
		Assert.False(pdb.shopAtkMultiplier);
		Assert.Contains("NumberManager/PrefabFloatingText(Clone): Not enough diamonds", game.Screen());

		// Exactly the 1000-diamond price is enough and leaves 0.
		pdb.playerDiamond = 1000;
		game.Run("click ShopAtkMultiplier/ButtonBuy");
		Assert.Equal(0, pdb.playerDiamond);
		Assert.Equal("Your ATK is doubled for good!\nATK: 5 -> 10", game.Text("PopupInfoText/TextInfo"));
		Assert.Equal("OWNED", game.Text("ShopAtkMultiplier/TextPrice"));
		Assert.Equal("10", pdb.getPlayerDamage().print());
	}

	[Fact]
	public void VideoBoostsRunOutAfterTheirTime()
	{
		using GameHost game = GameHost.Playing();
		PlayerDatabase pdb = game.Engine.pdb;
		string damage = pdb.getPlayerDamage().print();
		// The first video is loaded two seconds after the start's request, the next as long after it.
		game.Run("wait 2\nclick ButtonTabShop\nclick ButtonWatchVideosTab\nclick ButtonWatchAtkAds");
		Assert.Equal("10", pdb.getPlayerDamage().print());
		game.Run("wait 2.5\nclick ButtonWatchGoldAds");
		Assert.True(pdb.GetIsGoldAdsActive());

		// Both started the given seconds ago, one second past their time.
		pdb.ads_double_attack = Misc.GetCurrentSeconds() - Tuning.durationATKAds - 1;
		pdb.ads_double_gold = Misc.GetCurrentSeconds() - Tuning.durationGoldAds - 1;
		// Reading the damage and the gold flag after the boosts have lapsed gives the base values,
		// and the checks below expect these reads to reset both stamps to 0.
		Assert.Equal(damage, pdb.getPlayerDamage().print());
		Assert.False(pdb.GetIsGoldAdsActive());
		Assert.Equal(0, pdb.ads_double_attack);
		Assert.Equal(0, pdb.ads_double_gold);
	}
}
