using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the shop tab: a thing bought once, shown with its price or as owned.
/// </summary>
public class PrefabShop : ClickableGenericButton
{
	public enum enumShopItem
	{
		AtkMultiplier		,
		GoldMultiplier		,
		CostumeBlueJacket	,
		CashDoubleATK		,
	}

	public enumShopItem shopItem;
	public Engine engine;

	public Text TextTitle;
	public Text TextPrice;
	public GameObject ButtonBuy;

	/// <summary>
	/// Shows the price, or OWNED. Returns false while the engine is not ready, so the shop tab
	/// tries again on its next refresh.
	/// </summary>
	public bool Ctr()
	{
		if (engine == null || engine.pdb == null || engine.purchaser == null)
		{
			return false;
		}

		string price = getPrice().ToString();
		// The title's key is "Shop" and the item, as "ShopAtkMultiplier"; a costume shows its name.
		TextTitle.text = LanguageManager.GetStringUI("Shop" + shopItem.ToString());
		if (shopItem == enumShopItem.CostumeBlueJacket)
		{
			TextTitle.text = LanguageManager.GetStringUI(getCostume().nama);
		}
		else if (shopItem == enumShopItem.CashDoubleATK)
		{
			// Bought with money: the store gives the price.
			price = engine.purchaser.getProductPrice("double_atk");
		}

		if (isOwned())
		{
			TextPrice.text = LanguageManager.GetStringUI("OWNED");
			ButtonBuy.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
		}
		else
		{
			TextPrice.text = price;
			ButtonBuy.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
		}
		return true;
	}

	int getPrice()
	{
		if (shopItem == enumShopItem.AtkMultiplier)
		{
			return Tuning.priceShopAtkMultiplier;
		}
		else if (shopItem == enumShopItem.GoldMultiplier)
		{
			return Tuning.priceShopGoldMultiplier;
		}
		else if (shopItem == enumShopItem.CostumeBlueJacket)
		{
			return Tuning.priceShopCostumeBlueJacket;
		}
		return 0;
	}

	Costume getCostume()
	{
		Costume c = new Costume();
		c.ctr(Costume.enumCostumeName.BlueJacket);
		return c;
	}

	bool isOwned()
	{
		if (shopItem == enumShopItem.AtkMultiplier)
		{
			return engine.pdb.shopAtkMultiplier;
		}
		else if (shopItem == enumShopItem.GoldMultiplier)
		{
			return engine.pdb.shopGoldMultiplier;
		}
		else if (shopItem == enumShopItem.CostumeBlueJacket)
		{
			string nama = getCostume().nama;
			return engine.pdb.ArrayCostume.Exists(x => x.nama == nama);
		}
		return engine.pdb.cashDoubleATK;
	}

	public override void ButtonClick(string what)
	{
		if (isOwned())
		{
			return;
		}

		if (shopItem == enumShopItem.CashDoubleATK)
		{
			// The store grants it (Purchaser) once paid; this row is refreshed then.
			engine.TempPrefabShop = this;
			engine.purchaser.BuyProductID("double_atk");
			return;
		}

		int price = getPrice();
		if (engine.pdb.playerDiamond < price)
		{
			Vector3 v = ButtonBuy.transform.position;
			v.x = 0;
			engine.numberManager.ShowFloatingText(LanguageManager.GetStringUI("NotEnoughDiamond"), v);
			SoundManager.playAudio("sfxMiss");
			return;
		}

		engine.AddDiamond(-price);
		if (shopItem == enumShopItem.AtkMultiplier)
		{
			// The info popup turns the boost on, shows ATK before and after, and calls Ctr.
			engine.TempPrefabShop = this;
			engine.popupInfoText.ShowPopup("ShopAtkMultiplier", "infoDoubleATK");
		}
		else if (shopItem == enumShopItem.GoldMultiplier)
		{
			engine.TempPrefabShop = this;
			engine.popupInfoText.ShowPopup("ShopGoldMultiplier", "infoDoubleEnemyGold");
		}
		else if (shopItem == enumShopItem.CostumeBlueJacket)
		{
			engine.pdb.ArrayCostume.Add(getCostume());
			// Each costume beyond the first adds ATK.
			engine.pdb.CalculateNewAttack();
			engine.RefreshAllMedalPrefab();
			Ctr();
			engine.popupInventoryCostume.ShowPopup();
		}
		SoundManager.playAudio("sfx_coins_2");
	}
}
