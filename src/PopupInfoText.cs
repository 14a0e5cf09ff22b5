/*
 * Shows a title and localized help text with an optional icon, and closes on the first mouse
 * release after half a second. Three keywords also fill placeholders in the text. Two of them turn
 * on a shop multiplier and refresh dependent views while the popup opens. ButtonClick maps info
 * buttons to fixed title and text keys, and the side-job button requests a reward ad.
 * ShowButtonRefreshSideJob decides whether that button is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupInfoText : ClickableGenericButton {

	public Engine engine;
	public GameObject ImageBg;
	public Text TextTitle,TextInfo;
	public Image ImageIcon;
	private bool canClick;
	public RectTransform LayoutGroup;
	public GameObject ButtonRefreshSideJob;

	void Start () {
		this.gameObject.SetActive(false);
	}
	
	void Update () {
		if(Input.GetMouseButtonUp(0) && canClick){
			HidePopup();
		}
	}

	/// <summary>
	/// Passing an empty image hides the icon.
	/// </summary>
	public void ShowPopup(string _title,string _keywordText) { 
		ShowPopup(string.Empty,_title,_keywordText);
	}
	
	public void ShowPopup(string _image,string _title,string _keywordText) {

		// The side-job button is hidden on every show, so ShowButtonRefreshSideJob must be called
		// after ShowPopup to reveal it.
		ButtonRefreshSideJob.gameObject.SetActive(false);

		canClick = false;
		transform.localPosition = new Vector3(0,0,0);
		this.gameObject.SetActive(true);

		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		this.gameObject.ScaleTo(1f,0.1f);

		if (_image == string.Empty) {
			ImageIcon.gameObject.SetActive(false);
		} else {
			ImageIcon.gameObject.SetActive(true);
			ImageIcon.sprite = AssetManager.GetSprite( _image );
		}

		TextTitle.text = LanguageManager.GetStringUI( _title );

		string textInformation = LanguageManager.GetStringUI ( _keywordText );

		if (_keywordText == "Refresh Side-Job Help") {
			int last = engine.pdb.cooldownRefreshJob;
			// Minutes left is the maximum minus the minutes elapsed since the last refresh. With a
			// maximum of 60, now 1000 and last 970, "aaa" becomes 30.
			int countdown = (Tuning.maxCooldownButtonRefreshJob - (Misc.GetCurrentMinutes() - last));
			textInformation = textInformation.Replace ("aaa", countdown.ToString () );
		} else if (_keywordText == "infoDoubleEnemyGold") {
			// NumbBefore is read before shopGoldMultiplier is set and NumbAfter after it, so this
			// order produces the before and after values. Showing this popup itself switches the
			// multiplier on.
			textInformation = textInformation.Replace ("NumbBefore", (engine.pdb.getMonsterGoldPlus()*100f).ToString());
			engine.pdb.shopGoldMultiplier = true;
			textInformation = textInformation.Replace ("NumbAfter", (engine.pdb.getMonsterGoldPlus()*100f).ToString());
			engine.TempPrefabShop.Ctr ();
		} else if (_keywordText == "infoDoubleATK") {
			// CalculateNewAttack must run between the two reads so that getPlayerDamage reflects
			// the attack multiplier for NumbAfter.
			textInformation = textInformation.Replace ("NumbBefore", engine.pdb.getPlayerDamage().print());
			engine.pdb.shopAtkMultiplier = true;
			engine.pdb.CalculateNewAttack();
			textInformation = textInformation.Replace ("NumbAfter", engine.pdb.getPlayerDamage().print());
			engine.RefreshAllMedalPrefab();
			engine.TempPrefabShop.Ctr ();
		}

		TextInfo.text = textInformation ;

		// The height is fitted after the final text is assigned.
		Misc.TextContentHeightFitter(TextInfo);

		Invoke("timerCanClick",0.5f);

	}

	private void timerCanClick() {
		canClick = true;
	}

	public void HidePopup() {
		
		this.gameObject.SetActive(false);
	}

	public override void ButtonClick (string what)
	{
		if (what == "ButtonInfoOnlineSave") {
			ShowPopup("Online Save","Help Online Save");
		} else if (what == "ButtonBulkLevelup") {
			ShowPopup("Medal Button Level UP","Help Medal Levelup");
		} else if (what == "ButtonInfoOffline") {
			ShowPopup("Offline Mode","Help Offline Mode");
		} else if (what == "ButtonInfoNotation") {
			ShowPopup("NumberNotation","Help NumberNotation");
		} else if (what == "ButtonRefreshSideJob") {
			engine.googleManager.ShowRewardAds("SkipSideJob");
		}
	}

	public void ShowButtonRefreshSideJob() {
		int last = engine.pdb.cooldownRefreshJobWatchAds;
		int countdown = (Misc.GetCurrentMinutes() - last);
		// The button shows only if the ad was never used (last is 0) or more than the maximum
		// minutes have passed, and a reward ad is available. With a maximum of 60 and last 100,
		// now 161 shows it but 160 does not.
		if ( last==0 || countdown > Tuning.maxCooldownButtonRefreshJobWatchAds) {
			if (engine.googleManager.isRewardAdsAvailable()) {
				ButtonRefreshSideJob.gameObject.SetActive(true);
				ButtonRefreshSideJob.transform.Find("Text").GetComponent<Text>().text = LanguageManager.GetStringUI("WatchAdsSideJob");
			} else {
				ButtonRefreshSideJob.gameObject.SetActive(false);
			}
		} else {
			ButtonRefreshSideJob.gameObject.SetActive(false);
		}
		// The layout is rebuilt immediately so the group resizes to the button's new visibility in
		// this frame.
		LayoutRebuilder.ForceRebuildLayoutImmediate(LayoutGroup);
	}

}
