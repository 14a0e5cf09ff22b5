/*
 * Option panel: each ON or OFF button writes one setting, and RefreshPopup slides that row's
 * marker to the matching position. Most settings live on engine.pdb, but number notation is kept
 * in PlayerPrefs and triggers a redraw of every displayed number. The medal level-up mode set here
 * (0, 1 or 2) is the value PopupMedalInfo's getUpgradeTimes reads to decide how many skill points
 * one press spends. ShowPopup assigns engine, which every other method here uses.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupOption : ClickableGenericButton {

	public Engine engine;
	public GameObject BlackScreenPopup;
	private bool canClick;

	public GameObject ButtonClose;
	public Text TextTitle;

	public Text TextMusic;
	public Text TextSFX;
	public Text TextParticle;
    public Text TextNumber;
    public Text TextOnlineSave;
    public Text TextMedalLevelup;
    public Text TextOffline;
    public Text TextNotation;

    public GameObject SelectedMusic;
	public GameObject SelectedSFX;
	public GameObject SelectedParticle;
    public GameObject SelectedNumber;
    public GameObject SelectedOnline;
    public GameObject SelectedLevelup;
    public GameObject SelectedOffline;
    public GameObject SelectedNotation;

    public Text textRateUs;

    public List<GameObject> arrayOnButton = new List<GameObject>();
	public List<GameObject> arrayOffButton = new List<GameObject>();

	/// <summary>
	/// Local x positions of a marker for the ON and OFF choices.
	/// </summary>
	private float positionOnX = 47f;
	private float positionOffX = 120f;

    /// <summary>
    /// Local x positions of the level-up marker for modes 0, 1 and 2.
    /// </summary>
    private float position_1 = 42f;
    private float position_2 = 92f;
    private float position_3 = 142f;

    // Use this for initialization
    void Start () {
		gameObject.SetActive(false);
	}

	public override void ButtonClick(string what) {
        
        // Opens the store listing on every press. The 100 diamond reward and hiding the rate text
        // happen only the first time, guarded by hasRateApps.
        if(what == "ButtonRateUs") {
            Application.OpenURL("market://details?id=com.example.idlegame");
            if(!engine.pdb.hasRateApps) {
                engine.pdb.hasRateApps = true;
                Debug.Log("rate button");
                engine.popupGetDiamond.ShowPopup("ThanksReview", 100);
                engine.AddDiamond(100);
                textRateUs.gameObject.SetActive(false);
            }
        }
		else if (what == "ButtonClose") {
			HidePopup();
		}
        else if(what == "ButtonLeaderboard") {
            engine.googleManager.ShowLeaderboard();
        }
        else if (what == "ButtonAchievement") {
            engine.googleManager.ShowAchievementBoard();
        }
        else if (what == "ParticleON") {
			engine.pdb.optionParticle = true;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");

        }
        else if (what == "ParticleOFF") {
			engine.pdb.optionParticle = false;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");

        }
        else if (what == "NumberON") {
            engine.pdb.optionShowNumber = true;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "NumberOFF") {
            engine.pdb.optionShowNumber = false;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "SFXON") {
			engine.pdb.optionSFX = true;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "SFXOFF") {
			engine.pdb.optionSFX = false;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "MusicON") {
			engine.pdb.optionMusic = true;
			// Besides the saved flag, music volume changes at once: 0.6 when on, 0 when off.
			SoundManager.setMusicVolume(0.6f); 
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "MusicOFF") {
			engine.pdb.optionMusic = false;
			SoundManager.setMusicVolume(0f); 
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "OnlineON") {
			engine.pdb.optionSaveOnline = true;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");

            // auto save to cloud when user click
            Debug.Log("save online");
            // Turning online save on also uploads the current player data right away.
            CloudSaveManager.Instance.SaveToCloud(engine.pdb);
        }
        else if (what == "OnlineOFF") {
			engine.pdb.optionSaveOnline = false;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "OfflineON") {
			engine.pdb.optionOfflineMode = true;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "OfflineOFF") {
			engine.pdb.optionOfflineMode = false;
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "Levelup_1") {
            // Each mode change refreshes all medal prefabs as well as the markers.
            engine.pdb.optionMedalLevelup = 0;
            RefreshPopup();
            engine.RefreshAllMedalPrefab();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "Levelup_2" && engine.pdb.playerCurrentStage > 2) {
            engine.pdb.optionMedalLevelup = 1;
            RefreshPopup();
            engine.RefreshAllMedalPrefab();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "Levelup_3" && engine.pdb.playerCurrentStage > 2) {
            engine.pdb.optionMedalLevelup = 2;
            RefreshPopup();
            engine.RefreshAllMedalPrefab();
            SoundManager.playAudio("sfxClick_2");
        }
        else if (what == "NotationON") {
            // Notation value 0 is the ON position; the choice is stored in PlayerPrefs rather than
            // engine.pdb.
            PlayerPrefs.SetInt("NumberNotation", 0);
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
            RefreshAllNumbers();
        }
        else if (what == "NotationOff") {
            PlayerPrefs.SetInt("NumberNotation", 1);
            RefreshPopup();
            SoundManager.playAudio("sfxClick_2");
            RefreshAllNumbers();
        }
        else if (what == "HiddenButton") {
			// Toggles the FPS counter between shown and hidden.
			engine.TextFpsCounter.gameObject.SetActive(!engine.TextFpsCounter.gameObject.activeInHierarchy);
		}

    }

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			HidePopup();
		}

	}
		
	public void ShowPopup(Engine _engine) {
		engine = _engine;
        engine.TherePopup = true;
        transform.localPosition = new Vector3(0, 0, 0);
		gameObject.SetActive(true);
        BlackScreenPopup.transform.localPosition = new Vector3(0, 0, 0);
        BlackScreenPopup.gameObject.SetActive(true);
        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        gameObject.ScaleTo(1f, 0.1f);
        ButtonClose.transform.localScale = new Vector3(1, 1, 1);
        // A time of 0 places the markers at once when opening; later clicks use the default 0.15
        // second slide.
        RefreshPopup(0);

        engine.googleManager.ShowBannerAds();

        // The rate text stays hidden once the reward has been claimed.
        if(engine.pdb.hasRateApps) {
            textRateUs.gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Clears TherePopup and hides the banner regardless of any other open popup.
	/// </summary>
	public void HidePopup() {
        engine.TherePopup = false;
        gameObject.SetActive(false);
        BlackScreenPopup.gameObject.SetActive(false);
        engine.googleManager.HideBannerAds();
	}

	/// <summary>
	/// Relabels every text on each call so the current language shows; null list entries are
	/// skipped.
	/// </summary>
	private void RefreshPopup(float _timeMove = 0.15f) {

        TextTitle.text = LanguageManager.GetStringUI("Option");
        TextParticle.text = LanguageManager.GetStringUI("Particle");
        TextNumber.text = LanguageManager.GetStringUI("ShowNumber");
        TextOnlineSave.text = LanguageManager.GetStringUI("Online Save");
        TextMedalLevelup.text = LanguageManager.GetStringUI("Medal Button");
        TextOffline.text = LanguageManager.GetStringUI("Offline Mode");
        TextNotation.text = LanguageManager.GetStringUI("NumberNotation");

        foreach (GameObject go in arrayOnButton)
		{
			if(go != null) {
				go.GetComponent<Text>().text = LanguageManager.GetStringUI("ON");
			}
		}

		foreach (GameObject go in arrayOffButton)
		{
			if(go != null) {
				go.GetComponent<Text>().text = LanguageManager.GetStringUI("OFF");
			}
		}

		float timeMove = _timeMove;

        if (engine.pdb.optionMusic) {
            SelectedMusic.MoveTo(new Vector2(positionOnX, SelectedMusic.transform.localPosition.y), timeMove);
        }
        else {
            SelectedMusic.MoveTo(new Vector2(positionOffX, SelectedMusic.transform.localPosition.y), timeMove);
        }

        if (engine.pdb.optionSFX) {
            SelectedSFX.MoveTo(new Vector2(positionOnX, SelectedSFX.transform.localPosition.y), timeMove);
        }
        else {
            SelectedSFX.MoveTo(new Vector2(positionOffX, SelectedSFX.transform.localPosition.y), timeMove);
        }

        if (engine.pdb.optionParticle) {
            SelectedParticle.MoveTo(new Vector2(positionOnX, SelectedParticle.transform.localPosition.y), timeMove);
        }
        else {
			SelectedParticle.MoveTo(new Vector2(positionOffX, SelectedParticle.transform.localPosition.y), timeMove);
        }

        if (engine.pdb.optionShowNumber) {
            SelectedNumber.MoveTo(new Vector2(positionOnX, SelectedNumber.transform.localPosition.y), timeMove);
        }
        else {
            SelectedNumber.MoveTo(new Vector2(positionOffX, SelectedNumber.transform.localPosition.y), timeMove);
        }

        if (engine.pdb.optionSaveOnline) {
            SelectedOnline.MoveTo(new Vector2(positionOnX, SelectedOnline.transform.localPosition.y), timeMove);
        }
        else {
            SelectedOnline.MoveTo(new Vector2(positionOffX, SelectedOnline.transform.localPosition.y), timeMove);
        }

        if (engine.pdb.optionOfflineMode) {
            SelectedOffline.MoveTo(new Vector2(positionOnX, SelectedOffline.transform.localPosition.y), timeMove);
        }
        else {
            SelectedOffline.MoveTo(new Vector2(positionOffX, SelectedOffline.transform.localPosition.y), timeMove);
        }

        // Any mode other than 0 or 1 uses the third position.
        if (engine.pdb.optionMedalLevelup == 0) {
            SelectedLevelup.MoveTo(new Vector2(position_1, SelectedLevelup.transform.localPosition.y), timeMove);
        }
        else if (engine.pdb.optionMedalLevelup == 1) {
            SelectedLevelup.MoveTo(new Vector2(position_2, SelectedLevelup.transform.localPosition.y), timeMove);
        }
        else {
            SelectedLevelup.MoveTo(new Vector2(position_3, SelectedLevelup.transform.localPosition.y), timeMove);
        }

        // PlayerPrefs reads a missing key as 0, so notation starts at the ON position.
        if (PlayerPrefs.GetInt("NumberNotation") == 0) {
            SelectedNotation.MoveTo(new Vector2(positionOnX, SelectedNotation.transform.localPosition.y), timeMove);
        }
        else {
            SelectedNotation.MoveTo(new Vector2(positionOffX, SelectedNotation.transform.localPosition.y), timeMove);
        }
    }

    /// <summary>
    /// Redraws gold, diamonds and the medal prefabs. The enemy HP bar is redrawn only when an enemy
    /// is selected, and the guardian or job tab only when that tab is active.
    /// </summary>
    private void RefreshAllNumbers() {
        engine.RefreshGold();
        engine.RefreshDiamond();
        engine.RefreshAllMedalPrefab();
        if (engine.selectedEnemyPrefab != null) {
            engine.RefreshBarHP();
        }

        if (engine.pdb.activeTab == "ButtonTabGuardian") {
            engine.RefreshTabGuardian();
        }
        else if (engine.pdb.activeTab == "ButtonTabJob") {
            JobManager.sharedJobManager.RefreshTabJobs();
        }
    }
}
