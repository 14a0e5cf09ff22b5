using Xunit;

[Collection("Host")]
public class ShopTests
{
	[Fact]
	public void TheStoreGrantsNothingUnpaidAndThePackOncePaid()
	{
		using GameHost game = new GameHost();
		game.Run("wait 1.5");
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;

		foreach (string id in new[] { "diamonds_100", "diamonds_250", "diamonds_600", "diamonds_1400", "diamonds_3200", "double_atk" })
		{
			Assert.StartsWith("$", engine.purchaser.getProductPrice(id));
			engine.purchaser.BuyProductID(id);
		}
		Assert.Equal(0, pdb.playerDiamond);
		Assert.False(pdb.cashDoubleATK);

		engine.purchaser.ProcessPurchase("diamonds_600");
		Assert.Equal(600, pdb.playerDiamond);
		engine.purchaser.ProcessPurchase("double_atk");
		Assert.True(pdb.cashDoubleATK);
	}

	[Fact]
	public void TheAtkMultiplierIsBoughtWithDiamondsOnlyWhenTheyCoverThePrice()
	{
		using GameHost game = new GameHost();
		game.Run("wait 1\nclick PopupTutorial/ButtonLeft\nwait 1\ntap\nwait 0.5\nclick ButtonTabShop\nclick ButtonInappTab");
		PlayerDatabase pdb = game.Engine.pdb;
		Assert.Equal("1000", game.Text("ShopAtkMultiplier/TextPrice"));

		game.Run("click ShopAtkMultiplier/ButtonBuy");
		Assert.False(pdb.shopAtkMultiplier);
		Assert.Contains("NumberManager/PrefabFloatingText(Clone): Not enough diamonds", game.Screen());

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
		using GameHost game = new GameHost();
		game.Run("wait 4\nclick PopupTutorial/ButtonLeft");
		Engine engine = game.Engine;
		PlayerDatabase pdb = engine.pdb;
		GoogleManager google = engine.googleManager;
		string damage = pdb.getPlayerDamage().print();
		Assert.Equal("5", damage);

		Assert.True(google.isRewardAdsAvailable());
		google.ShowRewardAds("ATKAds");
		Assert.False(google.isRewardAdsAvailable());
		Assert.Equal("10", pdb.getPlayerDamage().print());
		game.Run("wait 3");
		google.ShowRewardAds("GoldAds");
		Assert.True(pdb.GetIsGoldAdsActive());

		// Both started the given seconds ago, one second past their time.
		pdb.ads_double_attack = Misc.GetCurrentSeconds() - Tuning.durationATKAds - 1;
		pdb.ads_double_gold = Misc.GetCurrentSeconds() - Tuning.durationGoldAds - 1;
		Assert.Equal(damage, pdb.getPlayerDamage().print());
		Assert.False(pdb.GetIsGoldAdsActive());
		Assert.Equal(0, pdb.ads_double_attack);
		Assert.Equal(0, pdb.ads_double_gold);
	}
}
