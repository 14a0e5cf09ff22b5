/*
 * Displays one medal as a list row and handles its upgrade and info clicks. Awake caches child
 * widgets by name and registers this component as the click target of both the upgrade button and
 * the icon. ctr binds an engine and a medal, or hides the row when the medal is null. RefreshUI
 * then redraws the name, level, attack, upgrade cost and bonus, skill points, level progress and
 * the upgrade button's enabled state from the player's gold. A successful upgrade spends gold,
 * levels the medal, recalculates attack and refreshes every medal row and the gold display.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalPrefab : ClickableGenericButton
{
    public Engine engine;
    public Medal thisMedal;

    Image MedalIcon;
    GameObject SkillPointBg;
    Text TextSkillPoint;
    Text TextNama;
    Text TextLevel;
    Text TextAttack;
    Text TextProgress;
    RectTransform MedalProgress;
    Text TextRewardProgress;
    public GameObject ButtonUpgrade;
    HorizontalLayoutGroup layoutHorizontalUpgrade;
    Text TextGold;
    Text TextPlus;

    /// <summary>
    /// True only for the duration of ButtonClickAutomatron. It lets an upgrade go through even
    /// while a popup is open.
    /// </summary>
    bool isautomatronClick;

    void Awake()
    {
        MedalIcon = transform.Find("MedalIcon").GetComponent<Image>();
        SkillPointBg = transform.Find("SkillPointBg").gameObject;
        TextSkillPoint = transform.Find("TextSkillPoint").GetComponent<Text>();
        TextNama = transform.Find("TextNama").GetComponent<Text>();
        TextLevel = transform.Find("TextLevel").GetComponent<Text>();
        TextAttack = transform.Find("TextAttack").GetComponent<Text>();
        TextProgress = transform.Find("TextProgress").GetComponent<Text>();
        TextRewardProgress = transform.Find("TextRewardProgress").GetComponent<Text>();
        MedalProgress = transform.Find("MedalProgress").GetComponent<RectTransform>();
        ButtonUpgrade = transform.Find("ButtonUpgrade").gameObject;
        ButtonUpgrade.GetComponent<GenericButtonBehaviour>().clickable = this;
        layoutHorizontalUpgrade = ButtonUpgrade.transform.Find("GameObject").GetComponent<HorizontalLayoutGroup>();
        TextGold = ButtonUpgrade.transform.Find("GameObject").Find("TextGold").GetComponent<Text>();
        TextPlus = ButtonUpgrade.transform.Find("TextPlus").GetComponent<Text>();
        // The gold text's own size fitter is turned off. RefreshUI instead sizes it through
        // Misc.TextContentWidthFitter after setting the text.
        TextGold.gameObject.GetComponent<ContentSizeFitter>().enabled = false;
        TextRewardProgress.gameObject.SetActive(false);
        MedalIcon.GetComponent<GenericButtonBehaviour>().clickable = this;

    }

    public void ctr(Engine _engine, Medal _what)
    {
        // A null medal hides the row and returns before engine and thisMedal are assigned, so they
        // keep whatever values they had.
        if(_what == null)
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        engine = _engine;
        thisMedal = _what;
        RefreshUI();
    }

    public void RefreshUI()
    {
        PlayerDatabase pdb = engine.pdb;

        MedalIcon.sprite = AssetManager.GetSprite(thisMedal.imageName);

        string nama = LanguageManager.GetStringUI(thisMedal.nama);
        // A stack of 3 shows as "Name +3"; a stack of 1 gets no suffix.
        if (thisMedal.stack > 1)
        {
            nama += " +" + thisMedal.stack;
        }
        TextNama.text = nama;
        TextLevel.text = LanguageManager.GetStringUI("Level") + " " + thisMedal.getLevelDisplay();
        TextAttack.text = LanguageManager.GetStringUI("ATK") + " : " + thisMedal.getAttack(pdb).print();
        TextGold.text = thisMedal.getCostUpgrade(pdb).print();

        Misc.TextContentWidthFitter(TextGold);

        TextPlus.text = "+" + thisMedal.getAttackNextLevelWithBonus(pdb).print();

        // The layout group is disabled while texts change and re-enabled 0.1 s later. Invoke finds
        // SetLayoutHorizontalEnable by its string name, so renaming that method silently stops the
        // re-enable.
        layoutHorizontalUpgrade.enabled = false;
        this.Invoke("SetLayoutHorizontalEnable", 0.1f);

        if (thisMedal.skillPointAvailable>0)
        {
            SkillPointBg.SetActive(true);
            TextSkillPoint.gameObject.SetActive(true);
            TextSkillPoint.text = thisMedal.skillPointAvailable.ToString();
        }
        else
        {
            SkillPointBg.SetActive(false);
            TextSkillPoint.gameObject.SetActive(false);
        }

        //Progress
        int returnModuloProgress = thisMedal.level % Tuning.lvlMultiplier;
        // Progress runs within the current block of Tuning.lvlMultiplier levels. With a multiplier
        // of 10, level 23 gives 3, the text "3 / 10" and a bar 240 * 0.3 = 72 wide. A level that
        // is an exact multiple shows 0 and an empty bar.
        float percentage = (float)returnModuloProgress / Tuning.lvlMultiplier;
        TextProgress.text = returnModuloProgress + " / " + Tuning.lvlMultiplier.ToString();
        MedalProgress.sizeDelta = new Vector2(240f*percentage, MedalProgress.sizeDelta.y);

        //reward Level
        double_evrac playerGold = engine.pdb.playerGold;
        double_evrac price = thisMedal.getCostUpgrade(engine.pdb);
        // Affordability is decided from the same cost shown in TextGold. The disabled sprite and
        // the half-alpha bonus text signal that the cost is out of reach.
        if (playerGold >= price)
        {
            ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
            ButtonUpgrade.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/medal_upgrade_button");

            TextPlus.gameObject.SetColorAlpha(1f);
        }
        else
        {
            ButtonUpgrade.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
            ButtonUpgrade.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/medal_upgrade_button_disabled");

            TextPlus.gameObject.SetColorAlpha(0.5f);
        }
    }

    public void SetLayoutHorizontalEnable()
    {
        layoutHorizontalUpgrade.enabled = true;
    }

    /// <summary>
    /// Simulates a click on the upgrade button with the popup check bypassed, then clears the flag
    /// so manual clicks are checked again.
    /// </summary>
    public void ButtonClickAutomatron()
    {
        isautomatronClick = true;
        ButtonClick("ButtonUpgrade");
        isautomatronClick = false;
    }

    public override void ButtonClick(string what)
    {
        // The tutorial is told about every click on this row, whichever button it was and whether
        // or not the upgrade happens.
        if(engine != null)
        {engine.popupTutorial.ButtonClick("ButtonUpgradeMedal");}

        if (what == "ButtonUpgrade" && engine != null)
        {
            // Manual upgrade clicks are ignored while any popup is open.
            if (!engine.TherePopup || isautomatronClick)
            {
                if (thisMedal != null)
                {
                    double_evrac playerGold = engine.pdb.playerGold;
                    double_evrac price = thisMedal.getCostUpgrade(engine.pdb);
                    if (playerGold >= price)
                    {
                        // The cost is read at the current level and paid before LevelUP, so the
                        // player pays the price that was displayed.
                        engine.pdb.playerGold -= price;
                        thisMedal.LevelUP(engine.pdb);

                        // The level-up particle only appears when the medal tab is the active tab.
                        if (engine.pdb.activeTab == "ButtonTabMedal")
                        {
                            ParticleManager.Create("ParticleMedalLevelUp", MedalIcon.transform.position);
                        }

                        // Attack is recalculated first and the gold reduced before the rows
                        // refresh, so every row re-evaluates its affordability against the new
                        // gold total.
                        engine.pdb.CalculateNewAttack();
                        engine.RefreshAllMedalPrefab();
                        engine.RefreshGold();

                        //cek achievement
                        if (thisMedal.level % 5 == 0)
                        {
                            // Counts once each time an upgrade lands on a level divisible by 5,
                            // for example reaching level 10. The achievement check then receives
                            // the updated count.
                            engine.pdb.achievementMedalLevelUP += 1;
                            engine.pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementMedalLevelUP, engine.pdb.achievementMedalLevelUP, engine);
                        }

                        SoundManager.playAudio("sfxStar");
                    }
                }
            }
        }
        else if (what == "MedalIcon")
        {
            //klo gamenya gk lagi pause
            if (engine != null && engine.TherePopup == false && thisMedal != null)
            {
                // The info popup only opens when no other popup is open and a medal is bound.
                engine.popupMedalInfo.ShowPopup(thisMedal);
                SoundManager.playAudio("sfxClick");
            }
        }


    }
}
