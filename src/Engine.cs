/*
 * Runs the main battle screen of an idle game. While playing, Update counts down skill timers and
 * scrolls the background and enemies as the hero runs. When the chosen enemy comes in range it
 * switches to battle, where CallHeroAttack fires DamageEnemy on a cooldown. A kill pays gold
 * through AddGold, updates achievements and jobs, advances the stage when auto progress is on,
 * saves, and schedules SpawnNewEnemy for the next target. All progress lives in the PlayerDatabase
 * pdb shared with BossManager, and the Refresh methods only redraw from it, so they must run after
 * pdb changes. Start delays TimerStart, which wires the UI, runs the offline catch-up in
 * countingOffline through OnEnable and spawns the first enemy; ButtonClick routes button names to
 * tabs, popups, purchases, ads, crafting and skills.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class Engine : MonoBehaviour
{   
	#region Profile Variable
	/// <summary>
	/// Used directly for the debug restore on the Q key and for the save in CompleteCrafting; Start
	/// reads pdb from BossManager.sharedBossManager rather than from this field.
	/// </summary>
	public BossManager bossManager;
	/// <summary>
	/// Left empty in the scene is fine: Start falls back to GoogleManager.sharedGoogleManager and
	/// then hands the manager a back-reference to this engine.
	/// </summary>
	public GoogleManager googleManager;
	/// <summary>
	/// Filled in Start from the Purchaser component on the shared BossManager when not assigned,
	/// and given a back-reference so purchase callbacks can reach this engine.
	/// </summary>
	public Purchaser purchaser;
    /// <summary>
    /// Every stat, currency, stage and flag the screen reads or writes lives here; the reference is
    /// taken in Start, so nothing that touches pdb may run before Start.
    /// </summary>
    public PlayerDatabase pdb;
    /// <summary>
    /// In-memory snapshot written by the W key and read back by the Q key; the Q branch is skipped
    /// while this is still null.
    /// </summary>
    byte[] tempbytes;
    #endregion
    /// <summary>
    /// TimerStart gives each non-null entry a reference to this engine, so these buttons can only
    /// forward clicks after that delay has passed.
    /// </summary>
    public List<GenericButtonBehaviour> arrayButtons  = new List<GenericButtonBehaviour>();
	public Canvas CanvasGame;
	public GameObject HolderSkill;

	public Text TextMonsterName;
	public Text TextMonsterHP;
	public GameObject BarHP;
	public GameObject BarHPWhite;
    public Text TextStage;
	public Text TextGold;
	public Text TextDiamond;
    public Text TextFpsCounter;

    // Bottom Tab
    public GameObject ButtonTabMedal;
    /// <summary>
    /// Row i shows pdb.ArrayMedal[i] and pairs with arrayButtonSkill[i]; RefreshAllMedalPrefab
    /// indexes both lists by the same i, so arrayButtonSkill must be at least as long as this list.
    /// </summary>
    public List<MedalPrefab> arrayMedalPrefab = new List<MedalPrefab>();
    public List<ButtonSkill> arrayButtonSkill = new List<ButtonSkill>();

    public GameObject ButtonTabAchievement;
    /// <summary>
    /// RefreshTabAchievement calls RefreshImage on every entry here each time the achievement tab
    /// is refreshed.
    /// </summary>
    public List<PrefabAchievement> arrayPrefabAchievement = new List<PrefabAchievement>();


    public GameObject ButtonTabGuardian;


    public GameObject ButtonTabEquipment;
    /// <summary>
    /// Four slots matched by index to pdb.arrayEquipment; each object needs an Image and a child
    /// named ImageWeapon, which RefreshPrefabEquipment looks up by name.
    /// </summary>
    public List<GameObject> ArrayPrefabEquipment = new List<GameObject>();

    public GameObject ButtonTabJob;
    public List<PrefabJob> ArrayPrefabJob = new List<PrefabJob>();

    public GameObject ButtonTabShop;

    public GameObject TabMedal;
    public GameObject TabAchievement;
    public GameObject TabGuardian;
    public GameObject TabEquipment;
    public GameObject TabJob;
    public GameObject TabShop;

    // Medal Resource
    public NumberManager numberManager;
    /// <summary>
    /// Which of the three rotating label and progress-bar sets is current, cycling 1, 2, 3, 1;
    /// RefreshLevelProgress advances it when a new stage starts and treats any value other than 1
    /// or 2 as set 3.
    /// </summary>
    public int CanvasLevelActive  = 1;       // Controlling Text and Transform method
	public Text TextLevel_1;
	public Text TextLevel_2;
	public Text TextLevel_3;
    public GameObject HolderLevelProgress_1;
    public GameObject HolderLevelProgress_2;
    public GameObject HolderLevelProgress_3;

    /// <summary>
    /// Copies of the stage and mini stage, written by RefreshLevelProgress each time it draws the
    /// labels.
    /// </summary>
    public int currentLevel       = -1;
	public int currentMiniLevel   = -1;
    /// <summary>
    /// Background tiles moved left in Update while running; RefreshBackground gives all of them the
    /// same sprite for the current location.
    /// </summary>
    public List<GameObject> ArrayBackground = new List<GameObject>();
    /// <summary>
    /// Enemy pool used by SpawnNewEnemy, which falls back to index 0 when no entry is available, so
    /// the list must hold at least one enemy.
    /// </summary>
    public List<EnemyPrefab> ArrayEnemy = new List<EnemyPrefab>();

    // Achievement Resource
    public GameObject ContentAchievement;

    // Guardian Resource
    public Text TextRebirthToken;
    public Text TextDamageRebirth;
    public GameObject ContentGuardian;
    public GameObject ButtonSummon;
    public Text TextSummon;
    public Text TextSummonCost;

    // Equipment Resource
    public Text TextEquipment;
    public Text TextCraftNew;
    public Text TextSpeedUp;
    public GameObject ButtonStartCrafting;
    public Image ImageCostume;
    // Crafting Progress
    public GameObject HolderProgressCrafting;
    public GameObject ProgressGreen;
    public Text TextTimerCraft;
    public Text TextDiamondInstant;

    // Shop Resource
    public GameObject ButtonDiamondTab;
    public GameObject ButtonWatchVideosTab;
    public GameObject ButtonInappTab;
    public GameObject ButtonCostumeTab;

    public GameObject DiamondTab;
    public PrefabShop ShopCostumeBlueJacket;
    public Text TextPriceDiamond100;
    public Text TextPriceDiamond250;
    public Text TextPriceDiamond600;
    public Text TextPriceDiamond1400;
    public Text TextPriceDiamond3200;

    public GameObject WatchVideoTab;
    public GameObject ButtonWatchVideoATK;
    public Image ButtonWatchVideoATKCooldown;
    public Text TextInfoWatchVideoATK;
    public Text TextWatchVideoATK;

    public GameObject ButtonWatchVideoGold;
    public Image ButtonWatchVideoGoldCooldown;
    public Text TextInfoWatchVideoGold;
    public Text TextWatchVideoGold;

    public GameObject ButtonWatchDiamond;
    public Image ButtonWatchDiamondCooldown;
    public Text TextInfoWatchVideo;
    public Text TextWatchVideo;

    public GameObject InappTab;
    public Text TextAtkMultiplier;

    public GameObject CostumeTab;


    // Boss UI
    public GameObject ClockIcon;
	public Text ClockText;
	public GameObject BossBarBg;
    public GameObject BossBarWhite;
	public GameObject ButtonFightBoss;
    public Text TextFightBoss;
    public GameObject ButtonRunBoss;

    public RectTransform HolderButtonLeftTop;
    public GameObject ButtonGetMedal;
    public GameObject ButtonRebirth;
    public GameObject ButtonReorder;
    public GameObject ButtonOption;
    public GameObject ButtonStats;

    // Popups
    public GameObject BlackScreenPopup;
    public PopupGetMedal popupGetMedal;
    public PopupMedalInfo popupMedalInfo;
    public PopupOfflineIncome popupOffline;
    public PopupRebirth popupRebirth;
    public PopupGuardian popupGuardian;
    public PopupSummon popupSummon;
    public PopupReorder popupReorder;
    public PopupAchievement popupAchievement;
    public PopupAchievementClear popupAchievementClear;
    public PopupOption popupOption;
    public PopupTutorial popupTutorial;
    public PopupGetDiamond popupGetDiamond;
    public PopupEquipmentInfo popupEquipmentInfo;
    public PopupEquipmentInventory popupEquipmentInventory;
    public PopupFeatureLocked popupFeatureLocked;
    public PopupCraftingComplete popupCraftingComplete;
    public PopupCraftingChoice popupCraftingChoice;
    public PopupInfoText popupInfoText;
    public PopupCostumeInventory popupInventoryCostume;
    public PopupMaidStats popupMaidStats;
    public PopupRerollEquipment popupRerollEquipment;
    /// <summary>
    /// Shown and centered in Start, then hidden again at the end of TimerStart once the screen is
    /// set up.
    /// </summary>
    public GameObject popupLoading;

    // Runtime Variable
    private bool IsPlaying = true;
    /// <summary>
    /// Speeds up scrolling and the boss countdown, and divides the attack cooldown in
    /// CallHeroAttack; the D key toggles it between 1 and 3.
    /// </summary>
    public float GameSpeed = 1;
    /// <summary>
    /// While true, ButtonClick still forwards tutorial button names but skips every other action,
    /// so clicks behind an open popup do nothing.
    /// </summary>
    public bool TherePopup;
    /// <summary>
    /// Seconds left in which a second Escape or E press quits; the first press sets it to 1.5 and
    /// Update counts it down.
    /// </summary>
    public float countdownBack;
    /// <summary>
    /// Equipment slot index chosen in ShowEquipment, held for the equipment popup that
    /// ShowEquipment opens.
    /// </summary>
    public int equipmentChangeIndex;

    /// <summary>
    /// Tracks whether the fight-boss button has slid into view, so ShowButtonFightBoss and
    /// HideButtonFightBoss never apply their 60-unit move twice in a row.
    /// </summary>
    bool buttonFightBossVisible;
    /// <summary>
    /// Set once the 93 achievement rows have been built, so reopening the tab only refreshes them.
    /// </summary>
    private bool hasInitAchievement;
    /// <summary>
    /// Set once every shop item has initialized; RefreshTabShop clears it again if any item fails,
    /// so the next visit retries.
    /// </summary>
    private bool hasInitShop;


    // Battle variable
    public HeroPrefab Hero;
	public GameObject ParticleDash;
    /// <summary>
    /// Greater than zero means the hero is running and the world scrolls; StartBattle sets it to
    /// zero, which is what switches Update into the battle branch.
    /// </summary>
    public float parallaxSpeed;
    /// <summary>
    /// Set by SpawnNewEnemy when one hit is enough and the player has rebirthed; while set, a hit
    /// kills outright with no cooldown and the next enemy spawns after 0.01 seconds.
    /// </summary>
    public bool IsDashing;
	/// <summary>
	/// Counts down by unscaled frame time in Update; CallHeroAttack fires at zero or below and
	/// resets it already divided by GameSpeed.
	/// </summary>
	public float attackCooldown;
	/// <summary>
	/// Seconds left to beat the current boss, counted down at GameSpeed; zero means no boss fight
	/// is timed. bossMaxCountdown keeps the start value for the bar ratio.
	/// </summary>
	public float bossCountdown;
    public float bossMaxCountdown;
    /// <summary>
    /// Accumulates frame time so automatic skill and medal clicks fire once per second; subtracting
    /// 1 instead of zeroing keeps the leftover fraction.
    /// </summary>
    private float loopCounter;
    /// <summary>
    /// Enemy position captured in StartBattle; each hit reaction snaps the enemy back here before
    /// its rebound, so repeated hits cannot make it drift.
    /// </summary>
    private Vector2 enemyPosition;
    public bool IsClickingButton;
    /// <summary>
    /// Shared one-second timer for refreshing the shop ad cooldowns or the crafting timer,
    /// depending on which tab is active.
    /// </summary>
    float updateCnt;
    /// <summary>
    /// False until TimerGoogleBanner runs, so pauses during the first half second of setup neither
    /// record a play time nor trigger an offline catch-up.
    /// </summary>
    bool enableGamePausedSaveTime;

    public EnemyPrefab selectedEnemyPrefab;

    public PrefabShop TempPrefabShop;
    /// <summary>
    /// Seconds spent running without reaching battle; the battle branch resets it to zero every
    /// frame, and at 10 Update gives up on the current enemy and spawns another.
    /// </summary>
    float timerBackupEnemySpawn;
    /// <summary>
    /// Skill effect state set by ActivateSkill. Duration fields count down in Update only while
    /// playing; HeavyHit, Bite and Stomp are spent by the next hit in DamageEnemy, and MidasTouch
    /// by the next kill.
    /// </summary>
    public float skillHeavyHit;
    public float skillRapidAttackNumber;
    /// <summary>
    /// Decremented once per normal attack in CallHeroAttack.
    /// </summary>
    public int skillRapidAttackCount;
    public float skillAutomatron;
    public float skillEasterEggDuration;
    public float skillEasterEggNumber;
    public float skillGallopDuration;
    public float skillGallopNumber;
    /// <summary>
    /// Each hit while this is positive multiplies damage by skillBigPunchNumber + 1 and uses up one
    /// count.
    /// </summary>
    public int skillBigPunchCount;
    public float skillBigPunchNumber;
    public float skillMidasTouch;
    public float skillRoarDuration;
    public float skillEagleEyeDuration;
    public float skillEagleEyeCritDamage;
    public float skillPowersurgeDuration;
    public float skillBite;
    public float skillStomp;
    public float skillStealGoldDuration;
    public float skillStealGoldNumber;

    public bool skillChestCaller;
    public float skillHugeImpactDuration;
    /// <summary>
    /// Sums the FastCheck skill number on each normal attack; every 60 accumulated lowers
    /// pdb.cooldownRefreshJob by one.
    /// </summary>
    float skillFastCheckCounter;

    public float skillCheatDay;
    public float skillDoubleSalary;
    public float skillEnhancedWeaponsDuration;

    /// <summary>
    /// Last skill other than Mimicry that ActivateSkill ran; Mimicry replays it. TimerStart clears
    /// it, so Mimicry does nothing until another skill is used in this session.
    /// </summary>
    public Skill previousSkill;
    private void Awake()
    {
        // Makes the medal tab visible before Start; TimerChangeTab later switches to the saved
        // tab.
        TabMedal.gameObject.SetActive(true);

    }

    // Use this for initialization
    void Start()
    {
        // Keeps the screen from dimming during idle play and caps rendering at 60 frames per
        // second.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        // The database must already exist on the shared BossManager when this scene starts, since
        // every later step reads pdb.
        pdb = BossManager.sharedBossManager.playerDatabase;

		if (googleManager == null)
		{
            googleManager = GoogleManager.sharedGoogleManager;
            
        }
        googleManager.engine = this;

		if (purchaser == null)
		{
            purchaser = BossManager.sharedBossManager.GetComponent<Purchaser>();
        }
        purchaser.engine = this;
        // The loading overlay covers the delay before TimerStart, which hides it again when its
        // setup finishes.
        popupLoading.SetActive(true);
        popupLoading.transform.localPosition = new Vector3(0, 0, 0);

        googleManager.AuthenticateGPGS();

        JobManager.sharedJobManager.Ctr();

        // TimerStart is delayed, by 0.1 seconds in the editor and 0.6 seconds on device, and
        // Invoke finds it by name, so renaming the method breaks this silently.
        if (Application.isEditor)
        {

            Invoke("TimerStart", 0.1f);
        }
        else
        {
            Invoke("TimerStart", 0.6f);
        }

    }

    /// <summary>
    /// Finishes setup after the Start delay. It wires button back-references, redraws currencies,
    /// stage and medals, hides boss UI, runs OnEnable for the offline catch-up, then schedules the
    /// first spawn. The tab switch and ad setup are scheduled to run after it.
    /// </summary>
    public void TimerStart()
    {
        foreach (GenericButtonBehaviour arrayButton in arrayButtons)
        {
            if (arrayButton != null)
            {
                arrayButton.engine = this;
            }
        }
        Hero.engine = this;
        ParticleDash.SetActive(false);

        // Redraws gold, diamonds, stage progress, medal rows and the top-left and bottom buttons
        // from pdb before anything else is shown.
        RefreshGold();
        RefreshDiamond();
        RefreshLevelProgress(false);
        RefreshAllMedalPrefab();

        RefreshButtonTopLeft();
        RefreshBottomTab();

        if (!Tuning.ShowFPS)
        {
            TextFpsCounter.gameObject.SetActive(false);
        }

        // Shop sub-tab buttons start with the in-app tab selected, matching the panel states set
        // near the end of this method.
        ButtonDiamondTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_diamond_tab");
        ButtonWatchVideosTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_watch_tab");
        ButtonInappTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_inapp_tab_selected");
        ButtonCostumeTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_costume_tab");

        // Monster name and HP stay blank with full bars until SpawnNewEnemy fills them for the
        // first enemy.
        TextMonsterName.text = string.Empty;
        TextMonsterHP.text = string.Empty;
        BarHP.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        BarHPWhite.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        ToggleBossUI(false);
        // The fight-boss button is hidden and raised 60 units so ShowButtonFightBoss can slide it
        // down 60 into its resting place.
        ButtonFightBoss.SetActive(false);
        ButtonFightBoss.transform.localPosition = new Vector2(ButtonFightBoss.transform.localPosition.x, ButtonFightBoss.transform.localPosition.y + 60);

        // Refresh
        RefreshBackground();
        
        // Roar's bonus lives in pdb but its timer does not outlast a restart, so the bonus is
        // cleared here.
        pdb.skillRoarNumber = 0;
        previousSkill = null;

        // Runs the same boss-fail recovery and offline catch-up as OnEnable, after the rest of the
        // UI has been prepared.
        OnEnable();
        numberManager.ctr(this);

        // The first enemy appears half a second after setup; SpawnNewEnemy ignores the call if an
        // enemy is already selected.
        Invoke("SpawnNewEnemy", 0.5f);
        IsPlaying = true;
        SoundManager.playMusic("DST-PortTown");

        Invoke("TimerGoogleBanner", 0.5f);
        // On a first run the start tutorial opens and the skill bar stays hidden until StartBattle
        // reveals it at mini stage 2.
        if (!pdb.tutorial_first_cleared )
        {
            popupTutorial.ShowPopup("start_game");
            HolderSkill.SetActive(false);
        }

        Invoke("TimerChangeTab", 1.0f);
        popupLoading.SetActive(false);

        // Before mini stage 9 auto progress is always switched back on and the fight-boss button
        // hidden, since that button only applies when stopped before the boss.
        if (pdb.playerCurrentMiniStage < 9 && !pdb.getAutoProgress())
        {
            pdb.setAutoProgress(true);
            HideButtonFightBoss();
            RefreshLevelProgress(false);
        }

        DiamondTab.SetActive(false);
        WatchVideoTab.SetActive(false);
        InappTab.SetActive(true);
        CostumeTab.SetActive(false);

        // The Google Play sign-in is the last step, after the screen is fully set up.
        googleManager.LoginGooglePlay();
    }

    /// <summary>
    /// Restores the tab saved in pdb.activeTab, using the medal tab when none is saved; Shop and
    /// Achievement are also replaced by the medal tab, so the game never reopens on those two.
    /// </summary>
    void TimerChangeTab()
    {

        string tabName;
        if (pdb.activeTab == string.Empty)
        {
            tabName = "ButtonTabMedal";
        }
        else
        {
            tabName = pdb.activeTab;
        }

        if (tabName == "ButtonTabShop")
        {
            tabName = "ButtonTabMedal";
        }
        else if (tabName == "ButtonTabAchievement")
        {
            tabName = "ButtonTabMedal";
        }

        ChangeTab(tabName);
        

    }

    /// <summary>
    /// Runs half a second after setup; from here on app pauses record and restore play time, and
    /// the ad SDK is started.
    /// </summary>
    public void TimerGoogleBanner()
    {
        enableGamePausedSaveTime = true;
        googleManager.AdmobAuthenticate();
    }

    /// <summary>
    /// Called by Unity and again from TimerStart. A mini stage of 10 or more means the app stopped
    /// during a boss fight, so it falls back to stage 9 without spawning, then runs the offline
    /// catch-up and shows the fight button if the player sits at 9 with auto progress off.
    /// </summary>
    public void OnEnable()
    {
        Debug.Log("On Enable");
        if (pdb.playerCurrentMiniStage >= 10)
        {
            ContinueGameAfterBossFail(false);
        }

        countingOffline();
        if (!pdb.getAutoProgress() && pdb.playerCurrentMiniStage == 9)
        {
            ShowButtonFightBoss("OnEnable, auto progress FALSE");
        }
    }

    /// <summary>
    /// Going to the background stores the current minute in pdb.last_played_time; coming back runs
    /// countingOffline over that gap and saves at once.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("pauseStatus = " + pauseStatus);
        if (enableGamePausedSaveTime)
        {
            if (pauseStatus)
            {
                // Pause
                pdb.last_played_time = Misc.GetCurrentMinutes();
            }
            else
            {
                // Resume
                countingOffline();
                BossManager.sharedBossManager.SaveGame(0);
            }
        }
        

    }
    /// <summary>
    /// A zero vector means no position was given, so the gold number appears over the selected
    /// enemy.
    /// </summary>
    public void AddGold(double_evrac numb)
	{
        AddGold(numb, new Vector3(0,0,0));
	}

    /// <summary>
    /// Gold gain multiplier: start at 1, add the Easter Egg number while it lasts, and add 10 more
    /// on a Fortuna roll. The roll is 0 to 9999 against the chance, so 250 means 2.5 percent. For
    /// example 100 gold with Easter Egg 0.5 and no Fortuna gives 150, then 300 if the gold ad is
    /// active.
    /// </summary>
    public void AddGold(double_evrac numb, Vector3 postNumber)
    {
        float skillRate = 1;
        if (skillEasterEggDuration > 0)
        {
            skillRate += skillEasterEggNumber;
        }
        int fortunaChance = pdb.getFortunaChance();
        
        int randRoll = UnityEngine.Random.Range(0, 10000);
        if (randRoll < fortunaChance)
        {
            skillRate += 10f;
        }
        
        numb *= skillRate;

        if (pdb.GetIsGoldAdsActive())
        {
            numb *= 2;
        }

        // Rounding happens after every multiplier, so the shown number, the balance and the
        // achievement total all get the same whole amount.
        numb.Round();

        pdb.playerGold += numb;
        RefreshGold();

        // Both x and y at zero means no position was given; if no enemy is selected then, the gold
        // is still added but no number is shown.
        if (postNumber.x == 0 && postNumber.y == 0)
        {
            if (selectedEnemyPrefab != null)
            {
                numberManager.ShowGoldNumber(numb, selectedEnemyPrefab.transform.position);
            }
        }
        else {
            numberManager.ShowGoldNumber(numb, postNumber);
        }


        // Medal rows are rebuilt after every gold change, alongside the new total.
        RefreshAllMedalPrefab();

        // The collect-gold achievement counts the multiplied amount, not the raw drop.
        pdb.achievementCollectGold += numb;
        pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementCollectGold, pdb.achievementCollectGold, this);

        // The upgrade tutorial opens once gold first reaches Tuning.commonDefaultCost, for as long
        // as the tutorial_upgrade flag is unset.
        if (!pdb.tutorial_upgrade && pdb.playerGold >= Tuning.commonDefaultCost)
        {
            popupTutorial.ShowPopup("upgrade_medal");
        }
    }

    /// <summary>
    /// Skips quietly when the label or the database is not yet set, since AddGold and
    /// countingOffline can run before the UI is ready.
    /// </summary>
    public void RefreshGold()
    {
        if (TextGold != null && pdb != null)
        {
            TextGold.text = pdb.playerGold.print();
        }
    }

    /// <summary>
    /// Callers pass a negative amount to spend; this method does not check the balance, so
    /// ButtonInstantCraft checks it before spending.
    /// </summary>
    public void AddDiamond(int what)
    {
        pdb.playerDiamond += what;
        RefreshDiamond();
    }

    public void RefreshDiamond()
    {
        TextDiamond.text = pdb.playerDiamond.ToString();
    }

    /// <summary>
    /// Maps pdb.playerLocation to a background sprite path and applies the same sprite to every
    /// tile in ArrayBackground.
    /// </summary>
    public void RefreshBackground()
    {
        string pathSprite = string.Empty;
        if (pdb.playerLocation == PlayerDatabase.enumLocation.Forest)
        {
            pathSprite = "background/forest";
        }
        else if (pdb.playerLocation == PlayerDatabase.enumLocation.OldTemple)
        {
            pathSprite = "background/old_temple";
        }
        else if (pdb.playerLocation == PlayerDatabase.enumLocation.Plain)
        {
            pathSprite = "background/plains";
        }
        else if (pdb.playerLocation == PlayerDatabase.enumLocation.ColdLand)
        {
            pathSprite = "background/cold_land";
        }
        else if (pdb.playerLocation == PlayerDatabase.enumLocation.City)
        {
            pathSprite = "background/city";
        }
        Sprite spriteTemp = AssetManager.GetSprite(pathSprite);
        foreach (GameObject t in ArrayBackground)
        {
            t.GetComponent<SpriteRenderer>().sprite = spriteTemp;
        }
    }

    /// <summary>
    /// The source string is only logged, to show which caller paused or resumed play.
    /// </summary>
    public void SetIsPlaying(bool what, string source)
    {
        IsPlaying = what;
        Debug.Log("Source = " + source);

    }
    public bool GetIsPlaying()
    {
        return IsPlaying;
    }

    // Update is called once per frame
    void Update()
    {
        // Skill timers, scrolling and combat only advance while IsPlaying is true, so a boss
        // runaway freezes all of them until play resumes.
        if (IsPlaying)
        {
            if (skillAutomatron > 0)
            {
                skillAutomatron -= Time.deltaTime;
            }
            if (skillEasterEggDuration > 0)
            {
                skillEasterEggDuration -= Time.deltaTime;
            }
            
            if (skillGallopDuration > 0)
            {
                skillGallopDuration -= Time.deltaTime;
            }

            // Roar, Enhanced Weapons and Power Surge keep their bonus in pdb for the attack
            // calculation, so the bonus is zeroed there as soon as the timer crosses zero.
            if (skillRoarDuration > 0)
            {
                skillRoarDuration -= Time.deltaTime;

                if (skillRoarDuration <= 0)
                {
                    pdb.skillRoarNumber = 0;
                }
            }

            if (skillEnhancedWeaponsDuration > 0)
            {
                skillEnhancedWeaponsDuration -= Time.deltaTime;

                if (skillEnhancedWeaponsDuration <= 0)
                {
                    pdb.skillEnhancedWeaponsNumber = 0;
                }
            }

            if (skillEagleEyeDuration > 0)
            {
                skillEagleEyeDuration -= Time.deltaTime;
            }

            if (skillPowersurgeDuration > 0)
            {
                skillPowersurgeDuration -= Time.deltaTime;

                if (skillPowersurgeDuration <= 0)
                {
                    pdb.skillPowersurgeNumber = 0;
                }
            }

            if (skillStealGoldDuration > 0)
            {
                skillStealGoldDuration -= Time.deltaTime;


            }

            if (skillHugeImpactDuration > 0)
            {
                skillHugeImpactDuration -= Time.deltaTime;


            }
            

            // Running mode. Tiles and live enemies slide left by parallaxSpeed times GameSpeed per
            // second. A piece passing -13.3 jumps forward 26.6, landing at +13.3, so the pieces
            // loop endlessly.
            if (parallaxSpeed > 0)
            {
                // FAST RUNNING!
                // BACKGROUND
                foreach (GameObject t in ArrayBackground)
                {
                    Vector2 t2 = t.transform.localPosition;
                    t2.x -= parallaxSpeed * Time.deltaTime * GameSpeed;
                    if (t2.x <= -13.3f)
                    {
                        t2.x += 26.6f;
                    }
                    t.transform.localPosition = t2;
                }
                foreach (EnemyPrefab t in ArrayEnemy)
                {
                    if (t.isalive && t.thisMonster != null && t.thisMonster.HP > 0)
                    {
                        Vector2 t2 = t.transform.localPosition;
                        t2.x -= parallaxSpeed * Time.deltaTime * GameSpeed;
                        if (t2.x <= -13.3f)
                        {
                            t2.x += 26.6f;
                        }
                        t.transform.localPosition = t2;
                        // Only the selected enemy can start a battle: its left edge (center minus
                        // half the sprite width) is compared with the hero's x, and battle starts
                        // once the gap is at most Tuning.enemyDiffXForBattle.
                        if (t == selectedEnemyPrefab)
                        {
                            float heroPosX = Hero.transform.position.x;
                            float enemyPosX = t.transform.position.x - t.getSpriteWidth() / 2;
                            float dist = Misc.GetDistanceFloat(heroPosX, enemyPosX);
                            if (dist <= Tuning.enemyDiffXForBattle)
                            {
                                StartBattle();
                            }
                        }
                    }
                }
                // Fallback in case the hero runs for 10 seconds without meeting the enemy: the
                // selected enemy is hidden and cleared so SpawnNewEnemy can pick a new one.
                timerBackupEnemySpawn += Time.deltaTime;
                if (timerBackupEnemySpawn >= 10)
                {
                    Debug.Log("there should be no case when maid run for 10 seconds");

                    if (selectedEnemyPrefab != null)
                    {
                        selectedEnemyPrefab.gameObject.SetActive(false);
                        selectedEnemyPrefab = null;
                    }
                    SpawnNewEnemy();
                }
            }
            else if (selectedEnemyPrefab != null)
            {

                // battle mode
                attackCooldown -= Time.deltaTime;
                // Battle mode. The cooldown drops by unscaled time here, and CallHeroAttack has
                // already divided it by GameSpeed, so the attack rate still follows the game
                // speed.
                if (attackCooldown <= 0)
                {
                    CallHeroAttack();
                }
                // Boss timer runs at GameSpeed. When it crosses zero, play stops, the boss runs
                // away and its UI hides; until then the clock and bar are redrawn every frame.
                if (bossCountdown > 0)
                {
                    bossCountdown -= Time.deltaTime * GameSpeed;
                    if (bossCountdown <= 0)
                    {
                        if (IsPlaying)
                        {
                            Debug.Log("boss countdown = " + bossCountdown);
                            SetIsPlaying(false, "boss countdown");
                            selectedEnemyPrefab.BossRunAway();
                            ToggleBossUI(false);
                        }
                    }
                    else
                    {
                        ToggleBossUI(true);
                    }
                }
                // Any frame spent in battle resets the running fallback timer.
                timerBackupEnemySpawn = 0;
            }
        }

        // Runs even when IsPlaying is false. In debug mode or while Automatron lasts, once per
        // second every skill button and every medal row gets its automatic click.
        if (Tuning.IsDebugMode || skillAutomatron > 0)
        {

            loopCounter += Time.deltaTime;

            if (loopCounter >= 1)
            {
                loopCounter -= 1;
                foreach (ButtonSkill t in arrayButtonSkill)
                {
                    t.ButtonClickAutomatron();
                }

                foreach (MedalPrefab t in arrayMedalPrefab)
                {
                    t.ButtonClickAutomatron();
                }
            }
        }

        // updateCnt grows on every tab but only drains by one per refresh on the shop or equipment
        // tab. Returning there after several seconds refreshes on each frame until less than a
        // second remains.
        updateCnt += Time.deltaTime;
        if (pdb.activeTab == "ButtonTabShop")
        {
            if (updateCnt > 1)
            {
                RefreshWatchVideo();
                updateCnt -= 1;
            }
        }
        else if (pdb.activeTab == "ButtonTabEquipment")
        {
            if (updateCnt > 1)
            {
                RefreshTimerCrafting();
                updateCnt -= 1;
            }
        }


        // The first Escape or E press shows a quit notice and opens a 1.5 second window; a second
        // press inside it quits the application.
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.E))
        {
            if (countdownBack <= 0)
            {
                countdownBack = 1.5f;
                numberManager.ShowFloatingText(LanguageManager.GetStringUI("QuitNotification"), new Vector2(0, -1));

            }
            else
            {
                Application.Quit();
            }
        }

        if (countdownBack > 0)
        {
            countdownBack -= Time.deltaTime;
        }

        // Keyboard shortcuts for testing follow: D game speed, F gems, A debug mode, S costume, O
        // offline hours, W and Q snapshot and restore, R tokens, T gold and stage, Y a medal log.
        if (Input.GetKeyUp(KeyCode.D))
        {
            // Toggles between normal speed and triple speed.
            GameSpeed = GameSpeed > 1 ? 1 : 3;
            
        }

        if (Input.GetKeyUp(KeyCode.F))
        {
            purchaser.giveGem(50);
        }
        

        if (Input.GetKeyUp(KeyCode.A))
        {
            Tuning.IsDebugMode = !Tuning.IsDebugMode;
            numberManager.ShowSkillText("Debug Mode " + Tuning.IsDebugMode);
            
        }

        if (Input.GetKeyUp(KeyCode.S))
        {
            // Adds a new Blue Jacket costume to the inventory on each press.
            Costume c = new Costume();
            c.ctr(Costume.enumCostumeName.BlueJacket);
            pdb.ArrayCostume.Add(c);
            
        }

        // Pretends the player was away 8 hours: last_played_time moves back 480 minutes and any
        // running craft start moves back 28800 seconds, since those two fields use different
        // units. The offline catch-up then runs.
        if (Input.GetKeyUp(KeyCode.O))
        {
            int offlineHour = 8;
            pdb.last_played_time = Misc.GetCurrentMinutes() - offlineHour * 60;
            if (pdb.craftingTimeStart > 0)
            {
                pdb.craftingTimeStart -= offlineHour * 60 * 60;
            }
            countingOffline();
            RefreshLevelProgress(false);


            if (!pdb.getAutoProgress())
            {
                ShowButtonFightBoss("SPEED UP show boss");
            }

            RefreshAllMedalPrefab();
        }

        // Serializes the whole PlayerDatabase with BinaryFormatter into memory, so the Q key can
        // later roll the game back to this point.
        if (Input.GetKeyDown(KeyCode.W))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            MemoryStream memoryStream = new MemoryStream();
            binaryFormatter.Serialize(memoryStream, pdb);

            tempbytes = memoryStream.ToArray();

            Debug.Log("save w");
        }

        // Restores the snapshot into bossManager.playerDatabase and reloads the game scene, whose
        // new Engine then reads the database again in Start.
        if (Input.GetKeyDown(KeyCode.Q) && tempbytes != null)
        {
            MemoryStream m = new MemoryStream();
            BinaryFormatter b = new BinaryFormatter();
            m.Write(tempbytes, 0, tempbytes.Length);
            m.Position = 0;
            PlayerDatabase loadedDatabase = b.Deserialize(m) as PlayerDatabase;
            bossManager.playerDatabase = loadedDatabase;
            SceneManager.LoadScene("Scenes/SceneGame");
            
        }

        // Adds 10000 rebirth tokens and recalculates attack, which also unlocks the guardian tab
        // color.
        if (Input.GetKeyUp(KeyCode.R))
        {
            pdb.playerRebirthToken += 10000;
            pdb.CalculateNewAttack();
            RefreshAllMedalPrefab();
            RefreshBottomTab();

        }
        // Grants 100 times the current enemy's gold formula through AddGold, which applies its own
        // multipliers, raises the stage to at least 100 and sets medal loot to 50.
        if (Input.GetKeyUp(KeyCode.T))
        {
            double_evrac gold = Tuning.getFormulaGoldFromHP(pdb.getEnemyHP());
            gold *= 100;
            AddGold(gold);
            if (pdb.playerCurrentStage < 100)
            {
                pdb.playerCurrentStage = 100;
            }
            pdb.CalculateNewAttack();
            RefreshAllMedalPrefab();
            pdb.playerMedalLoot = 50;
            RefreshButtonTopLeft();

        }

        if (Input.GetKeyUp(KeyCode.Y))
        {
            // Assumes at least one medal exists; with none, indexing ArrayMedal[0] throws.
            Medal yuki = pdb.ArrayMedal[0];
            Debug.Log("med 266 = " + yuki.getAttackAtLevel(pdb, 1320).print());
        }
    }

    /// <summary>
    /// Does nothing while an enemy is still selected, so overlapping Invoke calls cannot spawn two
    /// targets. Otherwise it picks the first enemy in the pool whose IsAvailable returns true, or
    /// index 0 if none, and resets it with ctr.
    /// </summary>
    public void SpawnNewEnemy()
    {
        if (selectedEnemyPrefab != null)
        {
            return;
        }
        // A zero cooldown lets the first attack fire on the first battle frame.
        attackCooldown = 0;

        EnemyPrefab selected = null;
        foreach (EnemyPrefab enemyPrefab in ArrayEnemy)
        {
            if (selected == null)
            {
                if (enemyPrefab.IsAvailable())
                {
                    selected = enemyPrefab;
                }
            }
        }
        if (selected == null)
        {
            selected = ArrayEnemy[0];
        }
        selectedEnemyPrefab = selected;
        selected.ctr();
        TextMonsterName.text = LanguageManager.GetStringUI(selectedEnemyPrefab.thisMonster.nama);
        TextMonsterName.gameObject.ScaleRebound(1.1f, 0.2f);
        RefreshBarHP();
        // A boss starts its countdown from pdb.getBossTimer and keeps the start value for the bar
        // ratio.
        if (selectedEnemyPrefab.thisMonster.isBoss)
        {
            bossCountdown = pdb.getBossTimer();
            bossMaxCountdown = bossCountdown;
            ToggleBossUI(true);
        }

        // If one hit already kills and the player has rebirthed at least once, the hero dashes at
        // dash speed and DamageEnemy kills on contact without showing damage numbers.
        if (pdb.getPlayerDamage() >= selectedEnemyPrefab.thisMonster.HP && pdb.rebirthCounter > 0)
        {
            // Super fast, you dont need to attack.
            IsDashing = true;
            parallaxSpeed = Tuning.dashParallaxSpeed;
            Hero.ChangeAnimation(HeroPrefab.animationEnum.Dash);
            ParticleDash.SetActive(true);
        }
        else
        {
            // Leaving dash mode turns off its particle and clears the number manager's memory
            // before the normal run resumes.
            if (IsDashing)
            {
                IsDashing = false;
                ParticleDash.SetActive(false);
                numberManager.clearMemory();
            }
  
            parallaxSpeed = Tuning.defaultParallaxSpeed;
            Hero.ChangeAnimation(HeroPrefab.animationEnum.Running);

            // With auto progress off, the fight-boss button is shown again; ShowButtonFightBoss
            // ignores the call if the button is already up.
            if (!pdb.autoProgress)
            {
                ShowButtonFightBoss("SpawnNewWave bakup code");
            }
        }
    }

    /// <summary>
    /// Stopping the scroll here is what moves Update into its battle branch. The enemy's position
    /// is recorded as the anchor for hit reactions, and the skill bar and its tutorial appear the
    /// first time a battle starts on mini stage 2.
    /// </summary>
    public void StartBattle()
    {
        parallaxSpeed = 0;

        if (!IsDashing)
        {
            Hero.ChangeAnimation(HeroPrefab.animationEnum.Idle);
        }
        enemyPosition = selectedEnemyPrefab.transform.localPosition;

        if (!pdb.tutorial_use_skill && pdb.playerCurrentMiniStage == 2)
        {
            HolderSkill.SetActive(true);
            popupTutorial.ShowPopup("use_skill");
        }
        
    }

    /// <summary>
    /// Normal hits may trigger a Second Hand follow-up; the follow-up itself passes false.
    /// </summary>
    public void DamageEnemy()
    {
        DamageEnemy(true);
    }

    /// <summary>
    /// Damage builds in order: base damage, First Strike, boss or monster killer, one burst skill,
    /// then critical. For example 100 base with First Strike 20 gives 120, a monster killer of 0.5
    /// gives 180, Heavy Hit 2.5 gives 450, and a 2x critical gives 900.
    /// </summary>
    public void DamageEnemy(bool canTriggerSecondHand)
    {
        
        if (selectedEnemyPrefab == null)
        {
            return;
        }
        double_evrac damage = pdb.getPlayerDamage();
        NumberManager.damageNumberModifier damageNumberMod = NumberManager.damageNumberModifier.None;

        // A follow-up hit is labelled as Second Hand unless a later modifier relabels it.
        if (!canTriggerSecondHand)
        {
            damageNumberMod = NumberManager.damageNumberModifier.SecondHand;
        }

        // check whether this is first strike or not
        if (selectedEnemyPrefab.thisMonster.HP == selectedEnemyPrefab.thisMonster.MaxHP)
        {
            float firstStrike = pdb.getSkillNumberAccumulative(Skill.SkillType.FirstStrike) / 100;
            damage += damage * firstStrike;
        }


        if (selectedEnemyPrefab.thisMonster.isBoss)
        {
            float bossKiller = pdb.getBossKiller();
            if (bossKiller > 0)
            {
                damage += damage * bossKiller;
            }
        }
        else {
            float monsterKiller = pdb.getMonsterKiller();
            if (monsterKiller > 0)
            {
                damage += damage * monsterKiller;
            }
        }
        // At most one burst skill applies per hit, in this order: Heavy Hit, then Big Punch, Bite
        // and Stomp. The others stay charged for later hits.
        if (skillHeavyHit > 0)
        {
            damage *= skillHeavyHit;
            skillHeavyHit = 0;
            damageNumberMod = NumberManager.damageNumberModifier.HeavyHit;
        }
        else if (skillBigPunchCount > 0)
        {
            damage *= skillBigPunchNumber + 1;
            skillBigPunchCount--;
        }
        else if (skillBite > 0)
        {
            // Bite counts double against a boss and Stomp double against a normal enemy; the
            // doubled value is used once and then zeroed.
            if (selectedEnemyPrefab.thisMonster.isBoss)
            {
                skillBite *= 2;
            }
            damage *= skillBite;
            skillBite = 0;
            damageNumberMod = NumberManager.damageNumberModifier.HeavyHit;
        }
        else if (skillStomp > 0)
        {
            if (!selectedEnemyPrefab.thisMonster.isBoss)
            {
                skillStomp *= 2;
            }
            damage *= skillStomp;
            skillStomp = 0;
            damageNumberMod = NumberManager.damageNumberModifier.HeavyHit;
        }

        // Critical chance is in tenths of a percent against a roll of 0 to 999, so skill bonuses
        // given in percent are multiplied by 10. For example a base of 50 plus Eagle Eye at 10
        // percent makes 150, a 15 percent chance.
        int roll = UnityEngine.Random.Range(0, 1000);
        int critChance = pdb.getPlayerCriticalChance();
        if (skillEagleEyeDuration > 0)
        {
            critChance += Tuning.skillEagleEyeCritChance * 10;
        }
        if (skillHugeImpactDuration > 0)
        {
            critChance += Tuning.skillHugeImpactCritChance * 10;
        }
        if (roll < critChance)
        {
            float criticalDamage = pdb.getPlayerCriticalDamage();
            if (skillEagleEyeDuration > 0)
            {
                criticalDamage += skillEagleEyeCritDamage;
            }
            damage *= criticalDamage;
            damageNumberMod = NumberManager.damageNumberModifier.Critical;
            pdb.achievementCriticalDone++;

            JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.DoCriticalDamage, 1);
        }

        // While dashing no damage number is shown and HP goes straight to zero, whatever damage
        // was computed.
        if (!IsDashing)
        {
            numberManager.ShowDamageNumber(damage, selectedEnemyPrefab.transform.position, damageNumberMod);
            selectedEnemyPrefab.thisMonster.HP -= damage;
        }
        else{
            selectedEnemyPrefab.thisMonster.HP = 0;
        }
        RefreshBarHP();
        // Anything below 0.49 counts as dead, so a fractional remainder does not leave the enemy
        // alive.
        if (selectedEnemyPrefab.thisMonster.HP <= 0.49f)
        {
            selectedEnemyPrefab.AnimateDead();
            if (selectedEnemyPrefab.thisMonster.isBoss)
            {
                pdb.achievementBeatBosses++;
                pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatBosses, pdb.achievementBeatBosses, this);
                googleManager.achievementUnlock("ACHIEVEMENT_ID_1");
                googleManager.achievementIncrement("ACHIEVEMENT_ID_2");
                JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatBosses, 1);
            }
            else
            {

                pdb.achievementBeatEnemies++;
                pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementBeatEnemies, pdb.achievementBeatEnemies, this);
                googleManager.achievementIncrement("ACHIEVEMENT_ID_3");
                JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatEnemies, 1);

                if (selectedEnemyPrefab.thisMonster.isTreasureChest)
                {
                    JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatTreasureChest, 1);
                    googleManager.achievementUnlock("ACHIEVEMENT_ID_4");
                }
            }

            // Kill reward. Chests multiply the HP-based gold by the chest multiplier times the
            // player's chest bonus; Midas Touch adds to the monster gold bonus for this one kill
            // and is then used up. For example 100 gold, chest 5 times 1.2 and a bonus of 1.6
            // gives 960 before AddGold.
            double_evrac gold = Tuning.getFormulaGoldFromHP(selectedEnemyPrefab.thisMonster);
            if (selectedEnemyPrefab.thisMonster.isTreasureChest)
            {
                float chestMultiplier = Tuning.TreasureChestGoldMultiplier;
                float chestMultiplierPlus = pdb.getTreasureChestGoldPlus();
                chestMultiplier *= chestMultiplierPlus;
                Debug.Log("chestMultiplier = " + chestMultiplier);
                gold *= chestMultiplier; 

            }
            float monsterGoldPlus = pdb.getMonsterGoldPlus();
            if (skillMidasTouch > 0)
            {
                monsterGoldPlus += skillMidasTouch;
                skillMidasTouch = 0;
            }
            gold *= monsterGoldPlus;
            AddGold(gold);

            // A medal can drop only from a boss when (stage + 1) % 5 == 1, which holds when the
            // stage is a multiple of 5.
            if (selectedEnemyPrefab.thisMonster.isBoss && (pdb.playerCurrentStage + 1) % 5 == 1)
            {
                int randomMedal = UnityEngine.Random.Range(0, 100);
                int player_medal_drop = pdb.getChanceDropMedal();
                if (randomMedal <= player_medal_drop)
                {
                    pdb.playerMedalLoot++;
                    // The medal button is briefly activated and its layout rebuilt so its position
                    // is current when the particle aims at it, then put back to its previous
                    // state; AddLootMedal runs when the particle arrives.
                    bool isActive = ButtonGetMedal.activeInHierarchy;
                    ButtonGetMedal.SetActive(true);
                    LayoutRebuilder.ForceRebuildLayoutImmediate(HolderButtonLeftTop);
                    if (!isActive)
                    {
                        ButtonGetMedal.SetActive(false);
                    }
                    ParticleSystem P = ParticleManager.Create("ParticleMedalDrop", selectedEnemyPrefab.transform.position, true);


                    P.gameObject.MoveToWorldPosition(ButtonGetMedal.transform.position, 0.4f, 1, AddLootMedal);
                }
            }

            // With auto progress on, the mini stage advances and the level bar may slide to the
            // next stage.
            if (pdb.getAutoProgress())
            {
                pdb.ProgressMiniStage(this);
                RefreshLevelProgress(true);
                RefreshButtonTopLeft();
            }

            // A defeated boss stops its timer and hides the boss UI, so Update does not also treat
            // the fight as lost.
            if (bossCountdown > 0)
            {
                bossCountdown = 0;
                ToggleBossUI(false);
            }

            // Clearing the selection must come before the Invoke, or SpawnNewEnemy would return
            // without spawning.
            selectedEnemyPrefab = null;
            if (IsDashing)
            {
                Invoke("SpawnNewEnemy", 0.01f);
            }
            else
            {

                Invoke("SpawnNewEnemy", Tuning.delayToNewSpawn);
            }

            // AUTO SAVE after defeat each enemy here
            BossManager.sharedBossManager.SaveGame(0);

        }
        else
        {
            // Hit reaction: scale and position are reset to their base values first, so rebounds
            // that overlap always start from the same point.
            ParticleManager.Create("ParticleEnemyHit", selectedEnemyPrefab.transform.position);
            selectedEnemyPrefab.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            selectedEnemyPrefab.gameObject.ScaleRebound(new Vector2(0.94f, 1), 0.06f);
            selectedEnemyPrefab.transform.localPosition = enemyPosition;
            selectedEnemyPrefab.gameObject.MoveRebound(new Vector2(enemyPosition.x + 0.04f, enemyPosition.y), 0.06f,null);

            // Steal Gold pays on each hit that does not kill: the monster's gold formula times the
            // skill fraction, divided by 10 for bosses. For example 1000 times 0.005 gives 5 gold
            // on a normal enemy, while a boss would give 0.5, which is below 1 and skipped.
            if (skillStealGoldDuration > 0)
            {
                double_evrac stolenGold = Tuning.getFormulaGoldFromHP(selectedEnemyPrefab.thisMonster);

                if (selectedEnemyPrefab.thisMonster.isBoss)
                {
                    stolenGold *= skillStealGoldNumber / 10;
                }
                else {
                    stolenGold *= skillStealGoldNumber;
                }

                if (stolenGold >= 1)
                {
                    
                    AddGold(stolenGold);
                }
            }
        }

        // The Second Hand number is a percent, turned into tenths for a 0 to 999 roll. The
        // follow-up passes false, so it cannot chain again. After a kill the selection is already
        // null, and the follow-up returns at once.
        float secondHand = pdb.getSkillNumberAccumulative(Skill.SkillType.SecondHand);
        if (canTriggerSecondHand && secondHand > 0)
        {
            int percentChance = (int) (secondHand * 10);
            int random = UnityEngine.Random.Range(0, 1000);
            if (random < percentChance)
            {
                DamageEnemy(false);
            }
        }
    }

    /// <summary>
    /// Does nothing without an enemy or while still running. In dash mode it hits at once and sets
    /// no cooldown, and the Impatient and FastCheck steps are skipped.
    /// </summary>
    public void CallHeroAttack()
    {
        if (selectedEnemyPrefab == null)
        {
            return;
        }
        if (parallaxSpeed > 0)
        {
            return;
        }
        if (IsDashing)
        {
            DamageEnemy();
            return;
        }
        else
        {
            // The cooldown comes from pdb's attack speed and is divided by GameSpeed because
            // Update counts it down with unscaled time. For example 1.2 seconds at triple speed
            // waits 0.4 seconds.
            attackCooldown = pdb.getPlayerAttackSpeed(this);
            if (skillRapidAttackCount > 0)
            {
                skillRapidAttackCount--;
            }
            attackCooldown = attackCooldown / GameSpeed;
            Hero.ChangeAnimation(HeroPrefab.animationEnum.Attack);

            // Each normal attack shortens the active skill cooldown of every medal that has
            // Impatient by that skill's number, but only while the cooldown is still running.
            foreach (Medal t in pdb.ArrayMedal)
            {
                Skill impatient = t.getSkill(Skill.SkillType.Impatient);
                if (impatient != null)
                {
                    float numb = impatient.getSkillNumber();
                    if (t.medalSkill[0].skillCooldown > 0)
                    {
                        t.medalSkill[0].skillCooldown -= numb;
                    }
                }
            }
        }

        // With FastCheck, every 60 accumulated points lower the job refresh cooldown by one. A
        // skill number of 15 does this once every four attacks.
        if (pdb.cooldownRefreshJob > 0)
        {

            float fastCheckNumber = pdb.getSkillNumberAccumulative(Skill.SkillType.FastCheck);
            skillFastCheckCounter += fastCheckNumber;
            if (skillFastCheckCounter > 60)
            {
                skillFastCheckCounter -= 60;
                pdb.cooldownRefreshJob--;
            }
        }
        

    }

    /// <summary>
    /// Recovery after a lost or interrupted boss fight: the player returns to mini stage 9 with
    /// auto progress off and the fight-boss button up. OnEnable passes false because TimerStart
    /// schedules its own spawn.
    /// </summary>
    public void ContinueGameAfterBossFail(bool canSpawnEnemy = true)
    {
        Debug.Log("ContinueGameAfterBossFail");
        selectedEnemyPrefab = null;
        IsPlaying = true;
        pdb.setAutoProgress(false);
        pdb.playerCurrentMiniStage = 9;
        RefreshLevelProgress(false);
        ShowButtonFightBoss("ContinueGameAfterBossFail");

        if (!pdb.tutorial_loseboss)
        {
            popupTutorial.ShowPopup("loseboss");
        }
        if (canSpawnEnemy)
        {
            SpawnNewEnemy();
        }
    }

    /// <summary>
    /// A medal whose nama matches an owned one only raises that medal's stack, and the passed
    /// object is not kept. Otherwise it is appended. Attack and medal rows are then recalculated,
    /// and unlocks fire at 6 and 20 distinct medals.
    /// </summary>
    public void AddMedal(Medal what)
	{
        bool is_medal_exist = false;
        for (int i = 0; i < pdb.ArrayMedal.Count; i++)
        {
            if (!is_medal_exist)
            {
                Medal t = pdb.ArrayMedal[i];
                if (t.nama == what.nama)
                {
                    is_medal_exist = true;
                    t.stack++;
                }
            }
        }

        if (!is_medal_exist)
        {
            pdb.ArrayMedal.Add(what);
        }
        pdb.CalculateNewAttack();
        RefreshAllMedalPrefab();
        RefreshButtonTopLeft();

        pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementHaveMedal, pdb.ArrayMedal.Count, this);

        if (pdb.ArrayMedal.Count >= 6)
        {
            googleManager.achievementUnlock("ACHIEVEMENT_ID_5");
        }

        if (pdb.ArrayMedal.Count >= 20)
        {
            googleManager.achievementUnlock("ACHIEVEMENT_ID_6");
        }
        
	}

    /// <summary>
    /// Runs when the drop particle reaches the medal button; RefreshButtonTopLeft shows the button
    /// because loot is now above zero.
    /// </summary>
    public void AddLootMedal()
    {
        RefreshButtonTopLeft();
        ParticleManager.Create("ParticleMedalBurst", ButtonGetMedal.transform.position);
        numberManager.ShowMedalGet(Hero.transform.position);
    }

	/// <summary>
	/// The ratio divides the monster's HP by pdb.getEnemyHP and is clamped at zero afterwards.
	/// Negative HP is reset to zero before it is printed. The red bar jumps straight to the ratio,
	/// while the white bar follows through ScaleTo.
	/// </summary>
	public void RefreshBarHP()
	{
        double_evrac percentage = selectedEnemyPrefab.thisMonster.HP / pdb.getEnemyHP();
        if (selectedEnemyPrefab.thisMonster.HP < 0)
        {
            selectedEnemyPrefab.thisMonster.HP = 0;
        }
        TextMonsterHP.text = LanguageManager.GetStringUI("HP :") + " " + selectedEnemyPrefab.thisMonster.HP.print();

        float hpRatio = (float) percentage._Value;
        if (hpRatio <= 0)
        {
            hpRatio = 0;
        }
        BarHP.transform.localScale = new Vector3(hpRatio, 1, 1);


        // At 98 percent or more, as right after a spawn, the white bar follows almost at once;
        // below that it gets the slower ScaleTo, so a hit shows a white trail.
        if (hpRatio >= 0.98f)
        {
            BarHPWhite.ScaleTo(new Vector2(hpRatio, 1), 0.01f);
        }
        else
        {
            BarHPWhite.ScaleTo(new Vector2(hpRatio, 1), 0.1f, 0.3f);
        }
    }

    /// <summary>
    /// Row i shows medal i; rows past the owned count get null, which lets each row draw itself as
    /// empty. The ATK label is refreshed last.
    /// </summary>
    public void RefreshAllMedalPrefab()
    {
        for (int i = 0; i < arrayMedalPrefab.Count; i++)
        {
            MedalPrefab t = arrayMedalPrefab[i];
            if (i >= pdb.ArrayMedal.Count)
            {
                t.ctr(this, null);
                arrayButtonSkill[i].Ctr(this, null);
            }
            else
            {
                t.ctr(this, pdb.ArrayMedal[i]);
                arrayButtonSkill[i].Ctr(this, pdb.ArrayMedal[i]);
            }
        }
        RefreshDamageText();
    }

    public void RefreshDamageText()
    {
        TextStage.text = LanguageManager.GetStringUI("ATK") +" : " +  pdb.getPlayerDamage().print();
    }

    /// <summary>
    /// Each rebirth token shows as 10 percent ATK, so 7 tokens read +70%. The summon button is
    /// hidden at the guardian cap and greyed out when tokens fall short of the summon cost.
    /// </summary>
    public void RefreshTabGuardian()
    {
        TextRebirthToken.text = pdb.playerRebirthToken.print();
        double_evrac tokenDamageBonus = pdb.playerRebirthToken * 10;
        TextDamageRebirth.text = LanguageManager.GetStringUI("ATK") + " +" + tokenDamageBonus.print() +"%";
        
        TextSummon.text = LanguageManager.GetStringUI("SUMMON");
        double_evrac costSummonGuardian = pdb.getCostSummonGuardian();
        TextSummonCost.text = costSummonGuardian.print();
        Misc.TextContentWidthFitter(TextSummonCost);
        if (pdb.ArrayGuardian.Count >= Guardian.maxGuardian)
        {
            ButtonSummon.SetActive(false);
        }
        else
        {
            if (pdb.playerRebirthToken >= costSummonGuardian)
            {
                ButtonSummon.SetActive(true);
                ButtonSummon.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                ButtonSummon.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
                Misc.SetColorAlpha(TextSummon.gameObject, 1);
            }
            else
            {
                ButtonSummon.SetActive(true);
                ButtonSummon.GetComponent<Image>().color = Misc.GetColor(118, 118, 118);
                ButtonSummon.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
                Misc.SetColorAlpha(TextSummon.gameObject, 0.5f);
            }
        }
        

        // Guardian rows reuse existing children by index and load a new prefab only when there are
        // more guardians than rows; surplus rows are left as they are.
        for (int i = 0; i < pdb.ArrayGuardian.Count; i++)
        {
            PrefabGuardian pg = null;
            if (i >= ContentGuardian.transform.childCount)
            {
                GameObject g = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/PrefabGuardian"));
                pg = g.GetComponent<PrefabGuardian>();
                g.transform.SetParent(ContentGuardian.transform);
                g.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
            else
            {
                GameObject g = ContentGuardian.transform.GetChild(i).gameObject;
                pg = g.GetComponent<PrefabGuardian>();
            }
            pg.ctr(this, pdb.ArrayGuardian[i]);

        }
        
    }

    /// <summary>
    /// Works only while the achievement tab is active. The first call builds 93 rows, each given
    /// the enum value equal to its index, and later calls only refresh images.
    /// </summary>
    public void RefreshTabAchievement()
    {
        if (pdb.activeTab != "ButtonTabAchievement")
        {
            return;
        }
        if (!hasInitAchievement)
        {
            hasInitAchievement = true;

            Debug.Log("init achievement");
            for (int i = 0; i < 93; i++)
            {
                GameObject g = UnityEngine.Object.Instantiate((GameObject)Resources.Load("Prefabs/PrefabAchievement"));

                g.transform.SetParent(ContentAchievement.transform);
                g.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                PrefabAchievement pa = g.GetComponent<PrefabAchievement>();
                pa.engine = this;
                pa.typeAchievement = (Achievement.enumAchievement)i;
                pa.Ctr();

            }
        }

        foreach (var item in arrayPrefabAchievement)
        {
            item.RefreshImage();
        }
        
        
        
    }

    /// <summary>
    /// Works only while the equipment tab is active. A missing slot array becomes four empty slots,
    /// and each slot unlocks at its own highest-stage requirement.
    /// </summary>
    public void RefreshTabEquipment()
    {
        if (pdb.activeTab != "ButtonTabEquipment")
        {
            return;
        }
        TextEquipment.text = LanguageManager.GetStringUI("EQUIPMENT");
        TextCraftNew.text = LanguageManager.GetStringUI("CRAFT NEW");
        TextSpeedUp.text = LanguageManager.GetStringUI("SPEED UP");

        if (pdb.arrayEquipment == null)
        {
            pdb.arrayEquipment = new Equipment[4];
        }

        // Iterate Prefab Equipment
        RefreshPrefabEquipment(pdb.arrayEquipment[0], ArrayPrefabEquipment[0], 0);
        RefreshPrefabEquipment(pdb.arrayEquipment[1], ArrayPrefabEquipment[1], Tuning.levelReqEquipmentSlot2);
        RefreshPrefabEquipment(pdb.arrayEquipment[2], ArrayPrefabEquipment[2], Tuning.levelReqEquipmentSlot3);
        RefreshPrefabEquipment(pdb.arrayEquipment[3], ArrayPrefabEquipment[3], Tuning.levelReqEquipmentSlot4);

        // Crafting Status
        if (pdb.craftingTimeStart <= 0)
        {
            ButtonStartCrafting.SetActive(true);
            HolderProgressCrafting.SetActive(false);

        }
        else
        {
            ButtonStartCrafting.SetActive(false);
            HolderProgressCrafting.SetActive(true);

            RefreshTimerCrafting();
        }

        ImageCostume.sprite = AssetManager.GetSprite(pdb.getPlayerCostume().SpriteName);

    }

    /// <summary>
    /// A slot is unlocked once the highest stage reached is at least its level. An empty slot (null
    /// or empty nama) hides the icon with a white background; a filled one shows its sprite,
    /// keeping the old sprite if the new one is missing, and tints the background by rarity.
    /// </summary>
    void RefreshPrefabEquipment(Equipment _equip, GameObject what, int _level)
    {
        Image ImageWeapon = what.transform.Find("ImageWeapon").GetComponent<Image>();
        if (pdb.achievementHighestStage >= _level)
        {
            Image ImageBG = what.GetComponent<Image>();
            ImageBG.sprite = AssetManager.GetSprite("UI/equipment_slot_bg");

            if (_equip == null || String.IsNullOrEmpty(_equip.nama))
            {
                Debug.Log("equip null");
                ImageWeapon.gameObject.SetActive(false);
                ImageBG.color = Color.white;
            }
            else {
                ImageWeapon.gameObject.SetActive(true);
                Sprite tSprite = AssetManager.GetSprite(_equip.SpriteName);
                if (tSprite != null)
                {
                    ImageWeapon.sprite = tSprite;
                }
                ImageBG.color = _equip.getRarityColor();
            }
        }
        else {
            what.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/equipment_slot_lock");
            ImageWeapon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows craft time left as hh:mm:ss, or mm:ss under an hour. For example 3725 seconds left
    /// reads 01:02:05. The instant cost counts whole minutes left, here 62 times
    /// Tuning.craftingDiamondCostPerMinute.
    /// </summary>
    void RefreshTimerCrafting()
    {
        if (pdb.craftingTimeStart > 0)
        {
            
            // Both values are in seconds.
            float elapsedSeconds = Misc.GetCurrentSeconds() - pdb.craftingTimeStart;
            float percentage = elapsedSeconds / pdb.craftingTimeMaximumSeconds;
            // Once elapsed time reaches the maximum, the bar is full, finishing costs nothing and
            // the label says the craft is finished.
            if (percentage >= 1)
            {
                ProgressGreen.SetActive(true);
                ProgressGreen.transform.localScale = new Vector3(1, 1, 1);
                TextDiamondInstant.text = "0";
                TextTimerCraft.text = LanguageManager.GetStringUI("CraftingFinished");
            }
            else {
                float craftingTimer = pdb.craftingTimeMaximumSeconds - elapsedSeconds;
                float hour = Mathf.Floor(craftingTimer / 3600);
                string hourS = hour < 10 ? "0" + hour : hour.ToString();
                float min = Mathf.Floor((craftingTimer - (hour * 3600)) / 60);
                string minS = min < 10 ? "0" + min : min.ToString();
                float sec = craftingTimer % 60;
                string secS = sec < 10 ? "0" + sec : sec.ToString();

                string time = minS + ":" + secS;
                if (hour >= 1)
                {
                    time = hourS + ":" + time;
                }
                TextTimerCraft.text = time;

                int diamondInt = (int)((hour * 60 + min) * Tuning.craftingDiamondCostPerMinute);

                if (diamondInt < 0)
                {
                    diamondInt = 0;
                }
                TextDiamondInstant.text = diamondInt.ToString();
                // Below 0.1 percent the green bar is hidden instead of drawn at a near-zero scale.
                if (percentage >= 0.001f)
                {
                    ProgressGreen.SetActive(true);
                    ProgressGreen.transform.localScale = new Vector3(percentage, 1, 1);
                }
                else {
                    ProgressGreen.SetActive(false);
                }

            }
            
        }
    }

	/// <summary>
	/// On mini stage 1 with movement allowed, a new stage has begun. The active set steps forward
	/// and all six labels and holders slide 320 units left; pieces already past -200 are first
	/// moved 960 to the right, three widths of 320, so the three sets keep cycling.
	/// </summary>
	public void RefreshLevelProgress(bool canMoveProgress)
	{
		// Try To Move Everything
		if (pdb.playerCurrentMiniStage == 1 && canMoveProgress)
		{
            CanvasLevelActive++;
            if (CanvasLevelActive > 3)
            {
                CanvasLevelActive = 1;
            }
            // Level
            TemplateProgressParallax(TextLevel_1.gameObject);
            TemplateProgressParallax(TextLevel_2.gameObject);
            TemplateProgressParallax(TextLevel_3.gameObject);
            // Progress Bar
            TemplateProgressParallax(HolderLevelProgress_1);
            TemplateProgressParallax(HolderLevelProgress_2);
            TemplateProgressParallax(HolderLevelProgress_3);

            // The slide takes 0.3 seconds while dashing instead of 0.8, keeping up with the faster
            // stage changes.
            float speed = 0.8f;
            if (IsDashing)
            {
                speed = 0.3f;
            }
            TextLevel_1.gameObject.MoveTo(new Vector2(TextLevel_1.transform.localPosition.x - 320, TextLevel_1.transform.localPosition.y), speed);
            TextLevel_2.gameObject.MoveTo(new Vector2(TextLevel_2.transform.localPosition.x - 320, TextLevel_2.transform.localPosition.y), speed);
            TextLevel_3.gameObject.MoveTo(new Vector2(TextLevel_3.transform.localPosition.x - 320, TextLevel_3.transform.localPosition.y), speed);
            HolderLevelProgress_1.gameObject.MoveTo(new Vector2(HolderLevelProgress_1.transform.localPosition.x - 320, HolderLevelProgress_1.transform.localPosition.y), speed);
            HolderLevelProgress_2.gameObject.MoveTo(new Vector2(HolderLevelProgress_2.transform.localPosition.x - 320, HolderLevelProgress_2.transform.localPosition.y), speed);
            HolderLevelProgress_3.gameObject.MoveTo(new Vector2(HolderLevelProgress_3.transform.localPosition.x - 320, HolderLevelProgress_3.transform.localPosition.y), speed);

            
        }

        // The active set shows the current stage, and the next set, wrapping from 3 to 1, shows
        // the stage after it.
        Text LevelText;
        Text LevelNext;
        GameObject HolderPG;
        if (CanvasLevelActive == 1)
        {
            LevelText = TextLevel_1;
            LevelNext = TextLevel_2;
            HolderPG = HolderLevelProgress_1;
        }
        else if (CanvasLevelActive == 2)
        {
            LevelText = TextLevel_2;
            LevelNext = TextLevel_3;
            HolderPG = HolderLevelProgress_2;
        }
        else
        {
            LevelText = TextLevel_3;
            LevelNext = TextLevel_1;
            HolderPG = HolderLevelProgress_3;
        }

        currentLevel  = pdb.playerCurrentStage;     
        currentMiniLevel = pdb.playerCurrentMiniStage;
        LevelText.text = currentLevel.ToString();
        LevelNext.text = (currentLevel + 1).ToString();

        // Each child of the progress holder is one mini stage; children with an index below the
        // mini stage are colored, so mini stage 4 colors the first four.
        for (int i = 0; i < HolderPG.transform.childCount; i++)
        {
            Transform t = HolderPG.transform.GetChild(i);
            Image ImageRef = t.GetComponent<Image>();


            if (i < currentMiniLevel)
            {
                // GREEN
                ImageRef.sprite = AssetManager.GetSprite("UI/battle_level_progress_color");
            }
            else
            {
                // WITH
                ImageRef.sprite = AssetManager.GetSprite("UI/battle_level_progress_bw");
            }

        }

    }

    /// <summary>
    /// Moves a piece that has scrolled past -200 back 960 to the right before the next slide.
    /// </summary>
    private void TemplateProgressParallax(GameObject obj)
    {
        // Mundur
        if (obj.transform.localPosition.x < -200f)
        {
            obj.transform.localPosition = new Vector2(obj.transform.localPosition.x + 960f, obj.transform.localPosition.y);
        }
    }


    /// <summary>
    /// Boss UI and the option and stats buttons swap visibility. When shown, the clock shows whole
    /// seconds and the white bar scales by time left over the boss start time.
    /// </summary>
    private void ToggleBossUI(bool showit)
	{
		ClockIcon.SetActive(showit);
		BossBarBg.SetActive(showit);
		BossBarWhite.SetActive(showit);
		ButtonRunBoss.SetActive(showit);
        ButtonOption.SetActive(!showit);
        ButtonStats.SetActive(!showit);

        if (showit)
		{
			ClockText.text = bossCountdown.ToString("0");
			float timeLeftRatio = bossCountdown / bossMaxCountdown;
			BossBarWhite.transform.localScale = new Vector3(timeLeftRatio, 1.0f, 1.0f);
            // ButtonToggle to Run
            ButtonRunBoss.transform.localScale = new Vector3(1, 1, 1);
            string FightBoss = LanguageManager.GetStringUI("Fight Boss");
            if (FightBoss != string.Empty)
            {
                TextFightBoss.text = LanguageManager.GetStringUI("Fight Boss");
            }
        }
	}

    /// <summary>
    /// Shows and slides the button down 60 units only when it is not already visible; the text is
    /// only logged.
    /// </summary>
    public void ShowButtonFightBoss(string what)
    {
        if (!buttonFightBossVisible)
        {
            buttonFightBossVisible = true;
            Debug.Log("ShowButtonFightBoss = " + what);
            ButtonFightBoss.SetActive(true);
            ButtonFightBoss.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
            ButtonFightBoss.gameObject.MoveTo(new Vector2(ButtonFightBoss.transform.localPosition.x, ButtonFightBoss.transform.localPosition.y - 60), 0.6f);

        }
    }

    /// <summary>
    /// Slides the button back up 60 units without deactivating it, and does nothing if it is not
    /// showing.
    /// </summary>
    public void HideButtonFightBoss()
    {
        if (buttonFightBossVisible)
        {
            buttonFightBossVisible = false;
            ButtonFightBoss.gameObject.MoveTo(new Vector2(ButtonFightBoss.transform.localPosition.x, ButtonFightBoss.transform.localPosition.y + 60), 0.6f);
        }
    }


    /// <summary>
    /// The medal button follows unclaimed loot. Rebirth and reorder are tinted by the same checks
    /// ButtonClick uses: stage 50 or more, and more than six medals. The rebirth tutorial opens
    /// once stage 50 is reached.
    /// </summary>
    public void RefreshButtonTopLeft()
    {
        if (pdb.playerMedalLoot <= 0)
        {
            ButtonGetMedal.SetActive(false);
        }
        else
        {
            ButtonGetMedal.SetActive(true);
        }

        if (pdb.playerCurrentStage >= 50)
        {
            ButtonRebirth.GetComponent<Image>().color = Color.white;

            if (!pdb.tutorial_rebirth)
            {
                popupTutorial.ShowPopup("rebirth");
            }
        }
        else
        {
            ButtonRebirth.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }

        if (pdb.ArrayMedal.Count > 6)
        {
            ButtonReorder.GetComponent<Image>().color = Color.white;
        }
        else
        {
            ButtonReorder.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }
     }

    /// <summary>
    /// Bottom tabs are tinted by their unlock state. The guardian check matches ChangeTab; the
    /// equipment tint follows pdb.hasUnlockedEquipments, while ChangeTab checks
    /// achievementHighestStage.
    /// </summary>
    public void RefreshBottomTab()
    {
        if (pdb.playerRebirthToken > 0 || pdb.ArrayGuardian.Count > 0)
        {
            // AKTIF
            ButtonTabGuardian.GetComponent<Image>().color = Misc.GetColor(255, 255, 255);
            if (!pdb.tutorial_guardian)
            {
                popupTutorial.ShowPopup("guardian");
            }
        }
        else
        {
            // DISABLE
            ButtonTabGuardian.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }

        if (pdb.hasUnlockedAchievements)
        {
            ButtonTabAchievement.GetComponent<Image>().color = Misc.GetColor(255, 255, 255);
        }
        else
        {
            ButtonTabAchievement.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }

        if (pdb.hasUnlockedJob)
        {
            ButtonTabJob.GetComponent<Image>().color = Misc.GetColor(255, 255, 255);
        }
        else
        {
            ButtonTabJob.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }

        if (pdb.hasUnlockedEquipments)
        {
            ButtonTabEquipment.GetComponent<Image>().color = Misc.GetColor(255, 255, 255);
        }
        else
        {
            ButtonTabEquipment.GetComponent<Image>().color = Tuning.colorButtonDisable;
        }
    }

    /// <summary>
    /// Works only while the shop tab is active. Resources.FindObjectsOfTypeAll also returns
    /// inactive shop items; if any Ctr returns false the flag is cleared, so every item is set up
    /// again on the next visit.
    /// </summary>
    public void RefreshTabShop()
    {
        if (pdb.activeTab != "ButtonTabShop")
        {
            return;
        }
        if (!hasInitShop)
        {
            hasInitShop = true;

            PrefabShop[] arrayShop = Resources.FindObjectsOfTypeAll<PrefabShop>();
            foreach (PrefabShop prefabShop in arrayShop)
            {
                bool isCtrSuccess = prefabShop.Ctr();
                if (!isCtrSuccess)
                {
                    hasInitShop = false;
                }
            }
        }

        TextAtkMultiplier.text = LanguageManager.GetStringUI("ShopAtkMultiplier");
        // Prices come from the purchaser for each product ID, so they show in the store's own
        // format.
        TextPriceDiamond100.text = purchaser.getProductPrice("diamonds_100");
        TextPriceDiamond250.text = purchaser.getProductPrice("diamonds_250");
        TextPriceDiamond600.text = purchaser.getProductPrice("diamonds_600");
        TextPriceDiamond1400.text = purchaser.getProductPrice("diamonds_1400");
        TextPriceDiamond3200.text = purchaser.getProductPrice("diamonds_3200");
        TextInfoWatchVideo.text = LanguageManager.GetStringUI("TextWatchVideo");
        TextInfoWatchVideoATK.text = LanguageManager.GetStringUI("TextWatchVideoATK");
        TextInfoWatchVideoGold.text = LanguageManager.GetStringUI("TextWatchVideoGold");

        RefreshWatchVideo();
        // A new rewarded video is requested when none is loaded, so the watch buttons have
        // something to play.
        if (!googleManager.isRewardAdsAvailable())
        {
            googleManager.RequestRewardBasedVideo();
        }

    }


    /// <summary>
    /// _cooldown is the start time in seconds, with 0 meaning never used. Returns true and enables
    /// the button once elapsed passes _maxcooldown. Otherwise the overlay fill is the share of time
    /// left. For example 600 of 1800 seconds elapsed fills 0.667 and reads 20:00, while 7300
    /// seconds left reads &gt;2 Hours.
    /// </summary>
    bool refreshVideoCooldown(int _cooldown,int _maxcooldown, Text _text, GameObject _buttonWatch, Image _buttonWatchCooldown)
    {
        int cs = Misc.GetCurrentSeconds();
        int elapsed = cs - _cooldown;
        if (elapsed > _maxcooldown || _cooldown == 0)
        {
            // ALL GOOD
            _buttonWatchCooldown.gameObject.SetActive(false);
            _text.text = LanguageManager.GetStringUI("WATCH");
            _buttonWatch.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
            return true;
        }

        float amount = 1 - (float)elapsed / (float)_maxcooldown;
        _buttonWatchCooldown.gameObject.SetActive(true);
        _buttonWatchCooldown.fillAmount = amount;
        _buttonWatch.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
        int secondsLeft = _maxcooldown - elapsed;
        if (secondsLeft > 3600)
        {
            int hour = secondsLeft / 3600;
            string t = ">" + hour + " ";
            if (hour == 1)
            {
                t += LanguageManager.GetStringUI("Hour");
            }
            else
            {
                t += LanguageManager.GetStringUI("Hours");
            }
            _text.text =t;
        }
        else
        {
            int min = secondsLeft / 60;
            int sec = secondsLeft % 60;
            string minS = (min < 10) ? "0" + min : min.ToString();
            string secS = (sec < 10) ? "0" + sec : sec.ToString();
            _text.text = minS + ":" + secS;

        }
        return false;
    }
    /// <summary>
    /// Diamond videos use a fixed 1800-second cooldown. For the ATK and gold ads, a finished
    /// duration resets the stored start time to 0, marking the boost as no longer running in pdb.
    /// </summary>
    void RefreshWatchVideo()
    {
        
        refreshVideoCooldown(
            pdb.shopCooldownWatchVideo,
            1800,
            TextWatchVideo,
            ButtonWatchDiamond,
            ButtonWatchDiamondCooldown
            );

        if (refreshVideoCooldown(
            pdb.ads_double_attack,
            Tuning.durationATKAds,
            TextWatchVideoATK,
            ButtonWatchVideoATK,
            ButtonWatchVideoATKCooldown
            )
        )
        {
            pdb.ads_double_attack = 0;
        }

        if (refreshVideoCooldown(
            pdb.ads_double_gold,
            Tuning.durationGoldAds,
            TextWatchVideoGold,
            ButtonWatchVideoGold,
            ButtonWatchVideoGoldCooldown
            )
        )
        {
            pdb.ads_double_gold = 0;
        }
    }

    /// <summary>
    /// A button is enabled with the buy sprite only while diamonds cover the price.
    /// </summary>
    void ShopCheckButton(GameObject whatButton, int price)
    {
        if (pdb.playerDiamond >= price)
        {
            whatButton.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_shop_buy");
            whatButton.GetComponent<GenericButtonBehaviour>().SetButtonState(true);
        }
        else
        {
            whatButton.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_shop_disabled");
            whatButton.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
        }
    }
    /// <summary>
    /// Some names are forwarded to the tutorial first, even while a popup is open, so tutorial
    /// steps can advance. All other handling below is skipped while TherePopup is set.
    /// </summary>
    public void ButtonClick(string what)
    {
        

        if (what == "ButtonReorder")
        {
            popupTutorial.ButtonClick("ButtonReorder");
            
        }
        else if (what == "ButtonRebirth")
        {
            popupTutorial.ButtonClick("ButtonRebirth");
        }
        else if (what == "ButtonTabGuardian")
        {
            popupTutorial.ButtonClick("ButtonTabGuardian");
        }
        else if (what == "ButtonTabEquipment")
        {
            popupTutorial.ButtonClick("ButtonTabEquipment");
        }
        else if (what == "ButtonTabJob")
        {
            popupTutorial.ButtonClick("ButtonTabJob");
        }

        else if (what == "ButtonStartCrafting")
        {
            popupTutorial.ButtonClick("ButtonStartCrafting");
        }

        if (!TherePopup)
        {
            if (what.Contains("ButtonSkill"))
            {
                
                // Skill buttons carry their row index as the last character of the name, so only
                // rows 0 to 9 can be addressed.
                int numb = int.Parse(what.Substring(what.Length - 1,1));
                ActivateSkill(numb);
            }
            else if (what.Contains("ButtonTab"))
            {
                // Any name containing ButtonTab is passed whole to ChangeTab, which decides which
                // tab it means.
                ChangeTab(what);
                SoundManager.playAudio("sfxClick_2");
            }
            else if(what == "ButtonFightBoss")
            {
                // Turning auto progress on lets the next kills advance toward the boss; the button
                // is disabled at once and slides away half a second later.
                pdb.setAutoProgress(true);
                ButtonFightBoss.GetComponent<GenericButtonBehaviour>().SetButtonState(false);
                Invoke("HideButtonFightBoss", 0.5f);
                SoundManager.playAudio("sfxClick");
            }
            else if(what == "ButtonGetMedal")
            {
                popupGetMedal.ShowPopup();
                SoundManager.playAudio("sfxClick");

            }
            else if(what == "ButtonRunBoss")
            {
                Debug.Log("RUN!!");
                // Running away only works during battle: a countdown of 0.01 lets the next Update
                // take the boss-timeout path. While still running, only the sound plays.
                if (parallaxSpeed <= 0)
                {
                    bossCountdown = 0.01f;
                }

                SoundManager.playAudio("sfxMiss");

            }
            else if(what == "ButtonRebirth")
            {
                // Rebirth needs stage 50; below it the locked popup shows that level.
                if (pdb.playerCurrentStage >= 50)
                {
                    popupRebirth.ShowPopup();
                }
                else
                {
                    popupFeatureLocked.ShowPopup(50);
                }
                SoundManager.playAudio("sfxClick");


            }
            else if(what == "ButtonReorder")
            {
                if (pdb.ArrayMedal.Count > 6)
                {
                    popupReorder.ShowPopup();
                }
                else
                {
                    popupFeatureLocked.ShowPopup("ReorderLockedText");
                }



                SoundManager.playAudio("sfxClick");

            }
            else if(what == "ButtonSummon"){
                popupSummon.ShowPopup();
                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ButtonOption")
            {
                popupOption.ShowPopup(this);
                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ButtonStats")
            {
                popupMaidStats.ShowPopup();
                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ButtonDiamondTab")
            {
                // Each shop sub-tab shows only its own panel and swaps every button to its plain
                // or selected sprite.
                DiamondTab.SetActive(true);
                WatchVideoTab.SetActive(false);
                InappTab.SetActive(false);
                CostumeTab.SetActive(false);
                ButtonDiamondTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_diamond_tab_selected");
                ButtonWatchVideosTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_watch_tab");
                ButtonInappTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_inapp_tab");
                ButtonCostumeTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_costume_tab");

                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ButtonInappTab")
            {
                DiamondTab.SetActive(false);
                WatchVideoTab.SetActive(false);
                InappTab.SetActive(true);
                CostumeTab.SetActive(false);
                ButtonDiamondTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_diamond_tab");
                ButtonWatchVideosTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_watch_tab");
                ButtonInappTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_inapp_tab_selected");
                ButtonCostumeTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_costume_tab");

                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ButtonWatchVideosTab")
            {
                DiamondTab.SetActive(false);
                WatchVideoTab.SetActive(true);
                InappTab.SetActive(false);
                CostumeTab.SetActive(false);
                ButtonDiamondTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_diamond_tab");
                ButtonWatchVideosTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_watch_tab_selected");
                ButtonInappTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_inapp_tab");
                ButtonCostumeTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_costume_tab");

                SoundManager.playAudio("sfxClick");

                // Opening the video tab requests a rewarded video if none is loaded.
                if (!googleManager.isRewardAdsAvailable())
                {
                    googleManager.RequestRewardBasedVideo();
                }
            }
            else if (what == "ButtonCostumeTab")
            {
                DiamondTab.SetActive(false);
                WatchVideoTab.SetActive(false);
                InappTab.SetActive(false);
                CostumeTab.SetActive(true);
                ButtonDiamondTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_diamond_tab");
                ButtonWatchVideosTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_watch_tab");
                ButtonInappTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_inapp_tab");
                ButtonCostumeTab.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/button_costume_tab_selected");

                SoundManager.playAudio("sfxClick");


            }
            else if (what == "ButtonBuy100Diamonds")
            {
                purchaser.BuyProductID("diamonds_100");
                SoundManager.playAudio("sfx_coins_2");
            }
            else if (what == "ButtonBuy250Diamonds")
            {
                purchaser.BuyProductID("diamonds_250");
                SoundManager.playAudio("sfx_coins_2");
            }
            else if (what == "ButtonBuy600Diamonds")
            {
                purchaser.BuyProductID("diamonds_600");
                SoundManager.playAudio("sfx_coins_2");
            }
            else if (what == "ButtonBuy1400Diamonds")
            {
                purchaser.BuyProductID("diamonds_1400");
                SoundManager.playAudio("sfx_coins_2");
            }
            else if (what == "ButtonBuy3200Diamonds")
            {
                purchaser.BuyProductID("diamonds_3200");
                SoundManager.playAudio("sfx_coins_2");
            }
            else if (what == "ButtonWatchDiamond")
            {
                // Each watch button shows a no-ads notice at the button's height, centered
                // horizontally, when no video is loaded; otherwise it plays the ad with a reward
                // key.
                if (!googleManager.isRewardAdsAvailable())
                {
                    Vector3 v = ButtonWatchDiamond.transform.position;
                    v.x = 0;
                    numberManager.ShowFloatingText(LanguageManager.GetStringUI("NoAds"),v);
                }
                else
                {
                    googleManager.ShowRewardAds("DiamondAds");
                }
            }
            else if (what == "ButtonWatchAtkAds")
            {
                if (!googleManager.isRewardAdsAvailable())
                {
                    Vector3 v = ButtonWatchVideoATK.transform.position;
                    v.x = 0;
                    numberManager.ShowFloatingText(LanguageManager.GetStringUI("NoAds"), v);
                }
                else
                {
                    googleManager.ShowRewardAds("ATKAds");
                }
            }
            else if (what == "ButtonWatchGoldAds")
            {
                if (!googleManager.isRewardAdsAvailable())
                {
                    Vector3 v = ButtonWatchVideoGold.transform.position;
                    v.x = 0;
                    numberManager.ShowFloatingText(LanguageManager.GetStringUI("NoAds"), v);
                }
                else
                {
                    googleManager.ShowRewardAds("GoldAds");
                }
            }
            else if (what == "PrefabEquipment 1")
            {
                // Slot buttons 1 to 4 map to indices 0 to 3 with the same level requirements
                // RefreshTabEquipment uses.
                ShowEquipment(0, 0);
                SoundManager.playAudio("sfxClick_2");
                
            }
            else if (what == "PrefabEquipment 2")
            {
                ShowEquipment(1, Tuning.levelReqEquipmentSlot2);
                SoundManager.playAudio("sfxClick_2");
            }
            else if (what == "PrefabEquipment 3")
            {
                ShowEquipment(2, Tuning.levelReqEquipmentSlot3);
                SoundManager.playAudio("sfxClick_2");
            }
            else if (what == "PrefabEquipment 4")
            {
                ShowEquipment(3, Tuning.levelReqEquipmentSlot4);
                SoundManager.playAudio("sfxClick_2");
            }
            else if (what == "CostumeSlot")
            {
                popupInventoryCostume.ShowPopup();
                SoundManager.playAudio("sfxClick_2");
            }
            else if (what == "ButtonStartCrafting")
            {
                popupCraftingChoice.ShowPopup();
                SoundManager.playAudio("sfxClick");
            }
            else if (what == "ProgressGreen")
            {
                // Tapping the progress bar collects the item only once the craft has finished.
                float tick = Misc.GetCurrentSeconds() - pdb.craftingTimeStart;
                float percentage = tick / pdb.craftingTimeMaximumSeconds;
                if (percentage >= 1)
                {
                    CompleteCrafting();
                }
            }
            else if (what == "ButtonInstantCraft")
            {
                // The cost is worked out the same way RefreshTimerCrafting shows it, so the player
                // pays the number on screen; a finished craft costs zero.
                float elapsedSeconds = Misc.GetCurrentSeconds() - pdb.craftingTimeStart;
                float craftingTimer = pdb.craftingTimeMaximumSeconds - elapsedSeconds;
                float hour = Mathf.Floor(craftingTimer / 3600);
                float min = Mathf.Floor((craftingTimer - (hour * 3600)) / 60);
                int diamondInt = (int)((hour * 60 + min) * Tuning.craftingDiamondCostPerMinute);
                if (diamondInt < 0)
                {
                    diamondInt = 0;
                }

                if (pdb.playerDiamond >= diamondInt)
                {
                    AddDiamond(-diamondInt);
                    CompleteCrafting();

                }
                else {
                    numberManager.ShowFloatingText("Not enough diamonds",TextDiamondInstant.transform.position);

                }
            }
        }

       
    }

    /// <summary>
    /// Ends a craft: the timer is cleared, a new item based on pdb.craftingHour goes to the
    /// inventory, the completion popup and tab refresh follow, then counters, achievements and a
    /// save.
    /// </summary>
    void CompleteCrafting()
    {
        pdb.craftingTimeStart = 0;
        Equipment te = new Equipment();
        te.ctr(this, pdb.craftingHour);
        pdb.achievementEquipmentCrafted++;
        pdb.arrayInventoryEquipment.Add(te);
        popupCraftingComplete.ShowPopup(te);


        RefreshTabEquipment();
        SoundManager.playAudio("sfxCraftComplete");
        JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.EquipmentCraft,1);
        pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementCraftEquipment,pdb.achievementEquipmentCrafted,this);
        googleManager.achievementIncrement("ACHIEVEMENT_ID_7");
        bossManager.SaveGame(0);
    }

    /// <summary>
    /// Uses the first skill of the medal in row numb. A level of zero or less, or a running
    /// cooldown, makes the press do nothing.
    /// </summary>
    public void ActivateSkill(int numb)
    {
        // A row without a medal has nothing to use.
        if (numb >= pdb.ArrayMedal.Count)
        {
            return;
        }
        Medal medal = pdb.ArrayMedal[numb];
        Skill skill = medal.medalSkill[0];
        if (skill.skillLevel <= 0 || skill.skillCooldown > 0)
        {
            return;
        }

        // Mimicry takes the effect and number of the last other skill used; with none yet it does
        // nothing and keeps its cooldown free.
        Skill effect = skill;
        if (skill.skillType == Skill.SkillType.Mimicry)
        {
            if (previousSkill == null)
            {
                return;
            }
            // Mimicry copies the effect and current number of the remembered skill, but the
            // cooldown and the name shown are its own, and it never becomes previousSkill itself.
            effect = previousSkill;
        }
        else
        {
            previousSkill = skill;
        }

        // The numbers are percents (tenths of a percent for Steal Gold) or seconds, as the skill
        // descriptions show them; the fields hold fractions and multipliers.
        float number = effect.getSkillNumber();
        Skill.SkillType type = effect.skillType;
        if (type == Skill.SkillType.HeavyHit)
        {
            // A Heavy Hit number of 250 becomes 2.5, so the next hit deals two and a half times
            // damage.
            skillHeavyHit = number / 100f;
        }
        else if (type == Skill.SkillType.RapidAttack)
        {
            skillRapidAttackNumber = number / 100f;
            // Rapid Attack gets a fixed count of attacks from Tuning; CallHeroAttack uses up one
            // per attack.
            skillRapidAttackCount = Tuning.skillRapidAttackCount;
        }
        else if (type == Skill.SkillType.Automatron)
        {
            // Automatron and Huge Impact use the skill number directly as their duration in
            // seconds.
            skillAutomatron = number;
        }
        else if (type == Skill.SkillType.EasterEgg)
        {
            skillEasterEggNumber = number / 100f;
            skillEasterEggDuration = Tuning.skillEasterEggDuration;
        }
        else if (type == Skill.SkillType.Gallop)
        {
            skillGallopNumber = number / 100f;
            skillGallopDuration = Tuning.skillGallopDuration;
        }
        else if (type == Skill.SkillType.BigPunch)
        {
            skillBigPunchNumber = number / 100f;
            skillBigPunchCount = Tuning.skillBigPunchCount;
        }
        else if (type == Skill.SkillType.MidasTouch)
        {
            skillMidasTouch = number / 100f;
        }
        else if (type == Skill.SkillType.Roar)
        {
            pdb.skillRoarNumber = number / 100f;
            skillRoarDuration = Tuning.skillRoarDuration;
        }
        else if (type == Skill.SkillType.EagleEye)
        {
            skillEagleEyeCritDamage = number / 100f;
            skillEagleEyeDuration = Tuning.skillEagleEyeDuration;
        }
        else if (type == Skill.SkillType.PowerSurge)
        {
            pdb.skillPowersurgeNumber = number / 100f;
            skillPowersurgeDuration = Tuning.skillPowersurgeDuration;
        }
        else if (type == Skill.SkillType.Bite)
        {
            skillBite = number / 100f;
        }
        else if (type == Skill.SkillType.Stomp)
        {
            skillStomp = number / 100f;
        }
        else if (type == Skill.SkillType.StealGold)
        {
            // Steal Gold uses tenths of a percent, so 5 becomes 0.005 of the monster's gold per
            // hit.
            skillStealGoldNumber = number / 1000f;
            skillStealGoldDuration = Tuning.skillStealGoldDuration;
        }
        else if (type == Skill.SkillType.ChestCaller)
        {
            skillChestCaller = true;
        }
        else if (type == Skill.SkillType.HugeImpact)
        {
            skillHugeImpactDuration = number;
        }
        else if (type == Skill.SkillType.CheatDay)
        {
            skillCheatDay = number / 100f;
        }
        else if (type == Skill.SkillType.DoubleSalary)
        {
            // Double Salary uses a fixed multiplier rather than the skill number, and the jobs tab
            // is redrawn to show it.
            skillDoubleSalary = Tuning.skillDoubleSalaryMultiplier;
            JobManager.sharedJobManager.RefreshTabJobs();
        }
        else if (type == Skill.SkillType.EnhancedWeapons)
        {
            pdb.skillEnhancedWeaponsNumber = number / 100f;
            skillEnhancedWeaponsDuration = Tuning.skillEnhancedWeaponsDuration;
        }
        else if (type == Skill.SkillType.Smelting)
        {
            // Smelting grants refine stones from Tuning right away; it sets no timer or
            // multiplier.
            pdb.AddRefineStone(Tuning.skillSmeltingStone);
        }

        // The cooldown always goes on the pressed skill, using the medal's maximum active
        // cooldown.
        skill.skillCooldown = medal.getSkillActiveMaxCooldown(pdb);
        // Roar, Power Surge and Enhanced Weapons raise medal ATK; the rows also show the cooldown.
        pdb.CalculateNewAttack();
        RefreshAllMedalPrefab();
        pdb.achievementUseSkills++;
        pdb.TryClearAchievement(Achievement.enumNumberUsed.achievementUseSkills, pdb.achievementUseSkills, this);
        numberManager.ShowSkillText(LanguageManager.GetStringUI(skill.skillName));
        SoundManager.playAudio("sfxSkill");
        popupTutorial.ButtonClick("ButtonSkill");
    }

    /// <summary>
    /// Opens the slot's info popup and remembers the slot when the highest stage meets the
    /// requirement; otherwise the locked popup shows the level needed.
    /// </summary>
    void ShowEquipment(int indexEquipment, int levelRequirement)
    {
        Equipment equip = pdb.arrayEquipment[indexEquipment];
        

        if (pdb.achievementHighestStage >= levelRequirement)
        {
            equipmentChangeIndex = indexEquipment;
            popupEquipmentInfo.ShowPopup(equip);
        }
        else
        {
            popupFeatureLocked.ShowPopup(levelRequirement);
        }
    }

    /// <summary>
    /// Each branch opens its tab and saves it as active only when that tab is unlocked. If it is
    /// locked, isSuccess becomes false and nothing is hidden, so the current tab stays. On success
    /// every other tab is hidden; an unknown name hides them all.
    /// </summary>
    public void ChangeTab(string what)
    {
        bool isSuccess = true;
        if (what == "ButtonTabMedal")
        {
            pdb.activeTab = what;
            TabMedal.SetActive(true);
            ButtonTabMedal.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_medal_selected");
        }
        if (what == "ButtonTabAchievement")
        {
            if (pdb.hasUnlockedAchievements)
            {
                pdb.activeTab = what;
                TabAchievement.SetActive(true);
                ButtonTabAchievement.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_achievement_selected");

                RefreshTabAchievement();
            }
            else
            {
                isSuccess = false;
                popupFeatureLocked.ShowPopup("AchievementLockedText");
            }
        }
        if (what == "ButtonTabGuardian")
        {
            if (pdb.playerRebirthToken > 0 || pdb.ArrayGuardian.Count > 0)
            {
                pdb.activeTab = what;
                ButtonTabGuardian.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_guardian_selected");
                TabGuardian.SetActive(true);
                RefreshTabGuardian();
            }
            else
            {
                isSuccess = false;
                popupFeatureLocked.ShowPopup("GuardianLockedText");
            }
        }
        if (what == "ButtonTabEquipment")
        {
            // The equipment tab needs the highest stage to reach slot 1's level; the first visit
            // opens the equipment tutorial.
            if (pdb.achievementHighestStage >= Tuning.levelReqEquipmentSlot1)
            {
                pdb.activeTab = what;
                ButtonTabEquipment.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_equipment_selected");
                RefreshTabEquipment();
                TabEquipment.SetActive(true);
                if (!pdb.tutorial_equipment)
                {
                    popupTutorial.ShowPopup("equipment_2");
                }
            }
            else
            {
                isSuccess = false;
                popupFeatureLocked.ShowPopup(Tuning.levelReqEquipmentSlot1);
            }
        }
        if (what == "ButtonTabJob")
        {
            if (pdb.hasUnlockedJob)
            {
                pdb.activeTab = what;
                ButtonTabJob.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_job_selected");
                TabJob.SetActive(true);
                JobManager.sharedJobManager.RefreshTabJobs();
            }
            else
            {
                isSuccess = false;
                popupFeatureLocked.ShowPopup(Tuning.levelReqJob);
            }
        }
        // The shop has no unlock check and is always available.
        if (what == "ButtonTabShop")
        {
            pdb.activeTab = what;
            ButtonTabShop.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_shop_selected");
            TabShop.SetActive(true);
            RefreshTabShop();
            
        }

        if (isSuccess)
        {
            if (what != "ButtonTabMedal")
            {
                TabMedal.SetActive(false);
                ButtonTabMedal.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_medal");
            }
            if (what != "ButtonTabAchievement")
            {
                TabAchievement.SetActive(false);
                ButtonTabAchievement.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_achievement");
            }
            if (what != "ButtonTabGuardian")
            {
                ButtonTabGuardian.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_guardian");
                TabGuardian.SetActive(false);

            }
            if (what != "ButtonTabEquipment")
            {
                ButtonTabEquipment.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_equipment");
                TabEquipment.SetActive(false);
            }
            if (what != "ButtonTabJob")
            {
                ButtonTabJob.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_job");
                TabJob.SetActive(false);
            }
            if (what != "ButtonTabShop")
            {
                ButtonTabShop.GetComponent<Image>().sprite = AssetManager.GetSprite("UI/tab_shop");
                TabShop.SetActive(false);

            }
        }


    }
    /// <summary>
    /// Offline catch-up. Minutes since last_played_time become a damage pool, which is spent on the
    /// current enemy over and over, advancing stages while it can. Gold, medals, jobs and the popup
    /// are then settled once. A stored time of zero or less skips everything.
    /// </summary>
    void countingOffline()
    {
        Debug.Log("before stage = " + pdb.playerCurrentStage +" | "+ pdb.playerCurrentMiniStage);
        int numb = Misc.GetCurrentMinutes();
        if (pdb.last_played_time > 0)
        {
            int beda = numb - pdb.last_played_time;
            int before_level = pdb.playerCurrentStage;
            int medalCollected = 0;
            int enemiesBeaten = 0;
            Debug.Log("beda menit = " + beda);

            if (beda > 0)
            {
                // Skill cooldowns drop by the whole offline time in seconds and may end up below
                // zero.
                int seconds = beda * 60;
                foreach (Medal t in pdb.ArrayMedal)
                {
                    if (t != null)
                    {
                        t.medalSkill[0].skillCooldown -= seconds;
                    }
                }

                // Pool equals damage divided by attack interval, times 60 seconds, times minutes
                // away, times critical chance times critical damage over 50. For example 100
                // damage every 0.5 seconds over 30 minutes gives 360000, and a chance of 50 with
                // 2.0 damage doubles it.
                double_evrac pdbAttack = pdb.getPlayerDamage();
                float atkRate = pdb.getPlayerAttackSpeed(this);
                double_evrac attackPerSecond = pdbAttack * (1/atkRate);
                double_evrac attackPerMinute = attackPerSecond * 60;
                attackPerMinute *= beda;

                float pdbCritical = pdb.getPlayerCriticalChance() * pdb.getPlayerCriticalDamage();
                pdbCritical /= 50;
                attackPerMinute *= pdbCritical;

                Debug.Log("totalDamage = " + attackPerMinute.print());
                bool isDefeatBoss = true;
                // The loop stops once the pool cannot kill the current enemy, with a cap of 10000
                // rounds.
                int maxwhile = 10000;
                double_evrac goldOffline = 0;
                bool canAutoProgress = pdb.getAutoProgress();

                while (isDefeatBoss && maxwhile > 0)
                {
                    double_evrac enemyHP = pdb.getEnemyHP();
                    // Too little damage left for the next enemy ends the catch-up. At the boss or
                    // at mini stage 9 the player is left at 9 with auto progress off; elsewhere
                    // auto progress stays on.
                    if (attackPerMinute < enemyHP)
                    {
                        // cant beat boss
                        isDefeatBoss = false;
                        
                        if (pdb.playerCurrentMiniStage == 10)
                        {
                            pdb.playerCurrentMiniStage = 9;
                            pdb.setAutoProgress(false);
                        }
                        else
                        {
                            if (pdb.playerCurrentMiniStage == 9)
                            {
                                pdb.setAutoProgress(false);
                            }
                            else
                            {
                                pdb.setAutoProgress(true);
                            }
                        }
                    }
                    else if (!canAutoProgress)
                    {
                        // Try to beat max attackPerMinute
                        float killerRate = 1 + pdb.getMonsterKiller();
                        double_evrac killable = attackPerMinute / (enemyHP / killerRate);
                        killable.Round();

                        // Each offline kill pays a fifteenth of the enemy's HP, not the live gold
                        // formula, so offline gold differs from what active play would earn.
                        goldOffline += enemyHP / 15 * killable;
                        attackPerMinute = 0;
                        enemiesBeaten += killable.ToInt();
                    }
                    else
                    {
                        // Its the boss ! i beat him
                        if (pdb.playerCurrentMiniStage == 10 && attackPerSecond * pdb.getBossTimer() < enemyHP)
                        {
                            canAutoProgress = false;
                            pdb.playerCurrentMiniStage = 9;

                        }
                        else
                        {
                            // beat the boss yahuyy
                            float enemyKillerPercent = 1;

                            // The boss killer bonus applies at mini stage 10 and the monster
                            // killer bonus elsewhere, lowering the HP taken from the pool. HP 1000
                            // with a bonus of 0.25 uses 800.
                            if (pdb.playerCurrentMiniStage == 10)
                            {
                                enemyKillerPercent += pdb.getBossKiller();
                            }
                            else
                            {
                                enemyKillerPercent += pdb.getMonsterKiller();
                            }


                            attackPerMinute -= enemyHP / enemyKillerPercent;

                            // The medal roll uses the same stage check as live combat. Range(0, 100)
                            // with <= means a chance of N gives N+1 outcomes out of 100.
                            if ((pdb.playerCurrentStage + 1) % 5 == 1 && pdb.playerCurrentMiniStage == 10)
                            {
                                int randomMedal = UnityEngine.Random.Range(0, 100);
                                int player_medal_drop = pdb.getChanceDropMedal();
                                if (randomMedal <= player_medal_drop)
                                {
                                    pdb.playerMedalLoot++;
                                    medalCollected++;
                                }
                            }

                            if (canAutoProgress)
                            {
                                // Moves the mini stage on, and the stage with it, so the next
                                // round fights a stronger enemy.
                                pdb.ProgressMiniStage(this);
                            }

                            goldOffline += enemyHP / 15;

                            enemiesBeaten++;
                        }
                    }
                    maxwhile--;
                }

                // Save
                float offlineGoldBonus = pdb.getOfflineGoldBonus();
                // The offline bonus is a multiplier. For example, 1.5 turns 1000 gold into 1500,
                // then the gold ad doubles it.
                goldOffline *= offlineGoldBonus;

                // The gold ad doubles offline gold too, after the offline bonus.
                if (pdb.GetIsGoldAdsActive())
                {
                    goldOffline *= 2;
                }
                pdb.playerGold += goldOffline;
                RefreshGold();
                RefreshLevelProgress(false);

                Debug.Log("goldOffline = " + goldOffline.print());
                // End Save
                JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatBosses, pdb.playerCurrentStage - before_level);
                // Jobs count the stages gained as bosses beaten and add the offline kills; the
                // popup reports minutes, gold, stages and medals.
                JobManager.sharedJobManager.IncrementJobNumber(Job.enumJobName.BeatEnemies, enemiesBeaten);
                popupOffline.ShowPopup(beda, goldOffline, pdb.playerCurrentStage - before_level, medalCollected);
            }
        }
        Debug.Log("after stage = " + pdb.playerCurrentStage +" | "+ pdb.playerCurrentMiniStage);
    }
}
