/*
 * Shows the gold earned while the player was away, plus any stages cleared or medals collected,
 * and offers a reward ad that doubles the gold. ShowPopup stores the gold in thisGoldReward;
 * OfflineDouble adds it to the player's gold again and doubles the shown amount. Closing the popup
 * clears engine.TherePopup.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PopupOfflineIncome : ClickableGenericButton {

	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;
    public Text TextTitle;
    public Text TextInfo;
    public Text TextGoldReward;
    public Text TextPlus;
    public Text TextAdditionalReward;
    
    public GameObject ButtonThanks;
    public Text TextThanks;

    public GameObject ButtonWatchAds;
    public Text TextWatchAds;

    /// <summary>
    /// Gold amount currently shown; OfflineDouble adds it to playerGold and then doubles it.
    /// </summary>
    public double_evrac thisGoldReward;

    void Start () {
	
	}
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HidePopup();
        }
    }

	public override void ButtonClick(string what) {
		if(what == "ButtonThanks") {
			HidePopup();
        }
        else if (what == "ButtonWatchAds") {
            // Only requests the ad under the DoubleOfflineIncome key; the gold itself is added in
            // OfflineDouble.
            GoogleManager.sharedGoogleManager.ShowRewardAds("DoubleOfflineIncome");
        }
    }

	public void ShowPopup(int minuteOffline, double_evrac gold_loot, int stagesProgress = 0, int medalCollected = 0) {

		// Nothing is shown for less than a minute away or under 1 gold, and TherePopup is left
		// untouched in that case.
		if(minuteOffline < 1 || gold_loot < 1) {
            return;
		}

        engine.TherePopup = true;

        thisGoldReward = gold_loot;
        transform.localPosition = new Vector3(0, 0, 0);
		gameObject.SetActive(true);
		ButtonThanks.transform.localScale = new Vector3(1,1,1);

        TextThanks.text = LanguageManager.GetStringUI("THANKS");
        TextTitle.text = LanguageManager.GetStringUI("Offline Income");

        string helpText = LanguageManager.GetStringUI("OfflineInfo");
        helpText = helpText.Replace("xxx", minuteOffline.ToString());
        TextInfo.text = helpText;
        TextGoldReward.text = gold_loot.print();

        // Each extra line appears only when its count is above zero. When both counts are zero,
        // the plus sign and the extra text are blanked.
        if(stagesProgress == 0 && medalCollected == 0) {
            TextPlus.text = string.Empty;
            TextAdditionalReward.text = string.Empty;
        }
        else {
            TextPlus.text = "+";
            string helpText2 = string.Empty;
            if(stagesProgress>0) {
                string helpText2_1 = LanguageManager.GetStringUI("OfflineAdditionalReward_1");
                helpText2_1 = helpText2_1.Replace("xxx", stagesProgress.ToString());
                helpText2 += helpText2_1+"\n";
            }
            if(medalCollected>0) {
                string helpText2_2 = LanguageManager.GetStringUI("OfflineAdditionalReward_2");
                helpText2_2 = helpText2_2.Replace("xxx", medalCollected.ToString());
                helpText2 += helpText2_2;
            }
            TextAdditionalReward.text = helpText2;
        }

        TextWatchAds.text = LanguageManager.GetStringUI("TextWatchAdsOffline");
        // The ad button is shown only when a reward ad is ready.
        if(GoogleManager.sharedGoogleManager.isRewardAdsAvailable()) {
            ButtonWatchAds.gameObject.SetActive(true);
        }
        else {
            ButtonWatchAds.gameObject.SetActive(false);
        }
    }

	public void HidePopup() {
        engine.TherePopup = false;
        gameObject.SetActive(false);
	}

    /// <summary>
    /// With a reward of 500, this adds 500 to playerGold and shows 1000. It then hides the ad
    /// button so the offer is not shown again and saves the game.
    /// </summary>
    public void OfflineDouble() {
        engine.pdb.playerGold += thisGoldReward;
        engine.RefreshGold();

        thisGoldReward *= 2;
        TextGoldReward.text = thisGoldReward.print();
        TextGoldReward.gameObject.ScaleRebound(1.2f, 0.2f);
        ButtonWatchAds.gameObject.SetActive(false);
        engine.bossManager.SaveGame(0);
    }
}
