// Stand-in for the app store (in-app purchases through Google Play Billing), which can't be had
// here. It knows the game's products and their prices, and every purchase answers unpaid, so
// nothing is granted. Only a test's own call to ProcessPurchase, where the store would report a
// paid purchase, makes it pay; the grant there is the game's rule.
using UnityEngine;

public class Purchaser : MonoBehaviour
{
	public Engine engine;

	public string getProductPrice(string productId)
	{
		if (productId == "diamonds_100")
		{
			return "$0.99";
		}
		else if (productId == "diamonds_250")
		{
			return "$1.99";
		}
		else if (productId == "diamonds_600")
		{
			return "$4.99";
		}
		else if (productId == "diamonds_1400")
		{
			return "$9.99";
		}
		else if (productId == "diamonds_3200")
		{
			return "$19.99";
		}
		else if (productId == "double_atk")
		{
			return "$2.99";
		}
		return string.Empty;
	}

	public void BuyProductID(string productId)
	{
		Debug.Log("Purchase " + productId + ": not paid");
		OnPurchaseFailed(productId);
	}

	void OnPurchaseFailed(string productId)
	{
		engine.numberManager.ShowFloatingText(LanguageManager.GetStringUI("PurchaseFailed"), new Vector2(0, 0));
	}

	/// <summary>
	/// Where the store reports a paid purchase; only tests call it.
	/// </summary>
	public void ProcessPurchase(string productId)
	{
		if (productId == "diamonds_100")
		{
			giveGem(100);
		}
		else if (productId == "diamonds_250")
		{
			giveGem(250);
		}
		else if (productId == "diamonds_600")
		{
			giveGem(600);
		}
		else if (productId == "diamonds_1400")
		{
			giveGem(1400);
		}
		else if (productId == "diamonds_3200")
		{
			giveGem(3200);
		}
		else if (productId == "double_atk")
		{
			// Sets cashDoubleATK and shows ATK before and after.
			engine.popupGetDiamond.ShowPopupDoubleATK();
			if (engine.TempPrefabShop != null)
			{
				engine.TempPrefabShop.Ctr();
			}
		}
	}

	public void giveGem(int number)
	{
		engine.AddDiamond(number);
		engine.popupGetDiamond.ShowPopup("PurchaseThanks", number);
	}
}
