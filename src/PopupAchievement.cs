/*
 * Shows a modal popup for one achievement and closes it on the close button or the Escape key.
 * ShowPopup sets engine.TherePopup, which MedalPrefab checks before acting, and brings up the
 * black backdrop. It fills in either a cleared view or a locked view. The cleared view has the
 * real title, a full-colour image and "Completed!". The locked view has "???", a greyed image, a
 * progress bar and "current / goal" text read from the player counter the achievement names.
 * Opening the popup shows a banner ad, and HidePopup hides the ad and clears TherePopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAchievement : ClickableGenericButton
{
    public Engine engine;
    public GameObject BlackScreenPopup;
    bool canClick;

    public Text TextTitle;
    public Text TextInfo;
    public Text TextProgress;
    public GameObject ImageAchievement;
    public GameObject ImageProgress;

    Achievement thisAchievement;

    void Start()
    {
        gameObject.SetActive(false);

    }

    void Update()
    {
        // Update only runs while this object is active, so Escape only closes the popup while it
        // is shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            HidePopup();
        }
    }

    public override void ButtonClick(string what)
    {
        if (what == "ButtonClose"){HidePopup();}
    }

    public void ShowPopup(Achievement what)
    {
        engine.TherePopup = true;
        thisAchievement = what;

        // Position is reset for both the popup and the backdrop, and the popup pops from 1.1 scale
        // back to 1 over 0.1 s.
        transform.localPosition = new Vector3(0, 0, 0);
        gameObject.SetActive(true);
        BlackScreenPopup.transform.localPosition = new Vector3(0, 0, 0);
        BlackScreenPopup.gameObject.SetActive(true);

        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        gameObject.ScaleTo(1, 0.1f);

        if (what.cleared == true)
        {
            //Title
            string thisTitle = LanguageManager.GetStringUI(thisAchievement.nama);
            TextTitle.text = thisTitle;

            //Image
            ImageAchievement.GetComponent<Image>().color = Color.white;

            //Progress
            TextProgress.text = LanguageManager.GetStringUI("Completed!");
            ImageProgress.SetActive(true);
            ImageProgress.transform.localScale = new Vector3(1, 1, 1);


        }
        else
        {
            //Title
            TextTitle.text = "???";

            //Image
            ImageAchievement.GetComponent<Image>().color = Misc.GetColor(80, 80, 80, 0.65f);

            //Progress
            double_evrac thisNumber = 0;
            // Maps the achievement's counter type to the matching player value.
            // achievementHaveMedal uses the number of owned medals. A type not listed leaves 0,
            // which hides the bar and reads "0 / goal".
            if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementBeatBosses)
            {thisNumber = engine.pdb.achievementBeatBosses;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementBeatEnemies)
            {thisNumber = engine.pdb.achievementBeatEnemies;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementCollectGold)
            {thisNumber = engine.pdb.achievementCollectGold;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementHaveMedal)
            {thisNumber = engine.pdb.ArrayMedal.Count;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementHighestStage)
            {thisNumber = engine.pdb.achievementHighestStage;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementMedalLevelUP)
            {thisNumber = engine.pdb.achievementMedalLevelUP;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementUseSkills)
            {thisNumber = engine.pdb.achievementUseSkills;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.rebirthCounter)
            {thisNumber = engine.pdb.rebirthCounter;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementClearSideJob)
            {thisNumber = engine.pdb.achievementJobFinish;}
            else if(thisAchievement.numberUsedAchievement == Achievement.enumNumberUsed.achievementCraftEquipment)
            {thisNumber = engine.pdb.achievementEquipmentCrafted;}

            // With 30 of a goal of 120, the bar is scaled to 0.25 wide. Values above the goal are
            // capped at 1, and anything at or below 0.01 hides the bar, so 1 of 200 (0.005) shows
            // no bar.
            float percentage = (float)(thisNumber / thisAchievement.goalNumber)._Value;
            if (percentage >= 1f){ percentage = 1f; }
            if (percentage <= 0.01f)
            {
                ImageProgress.SetActive(false);
            }
            else
            {
                ImageProgress.SetActive(true);

                ImageProgress.transform.localScale = new Vector3(percentage, 1, 1);
            }

            // Both numbers go through printThousand, so the progress text uses the same formatting
            // for each.
            string txtProgress = thisNumber.printThousand();
            txtProgress += " / " + thisAchievement.goalNumber.printThousand();
            TextProgress.text = txtProgress;
        }

        //Desc
        TextInfo.text = LanguageManager.GetStringUI(thisAchievement.nama + " Desc");

        // The sprite is set for both views; the cleared and locked views differ only by the tint
        // set above.
        ImageAchievement.GetComponent<Image>().sprite = AssetManager.GetSprite(thisAchievement.SpriteName);

        engine.googleManager.ShowBannerAds();
    }

    /// <summary>
    /// Hiding clears TherePopup, so clicks elsewhere (such as medal upgrades) are accepted again.
    /// </summary>
    public void HidePopup()
    {
        engine.TherePopup = false;
        gameObject.SetActive(false);
        BlackScreenPopup.gameObject.SetActive(false);
        engine.googleManager.HideBannerAds();
    }
}
