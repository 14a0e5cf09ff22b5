/*
 * Tells the player a feature is locked, either with the text for a language key or with
 * "LockedInfo" followed by the unlock level. Both overloads go through sharedShowPopup, which sets
 * TherePopup, shows banner ads and arms a 0.5 s delay. After the delay, any left mouse or touch
 * release anywhere closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupFeatureLocked : MonoBehaviour {
	public Engine engine;
	public GameObject ImageBg;
	public Text TextTitle;
	public Text TextInfo;

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Stays false for the first 0.5 s, so a release in that window, such as the end of the tap
	/// that opened the popup, is ignored.
	/// </summary>
	bool canClick = false;

	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonUp(0)){
			if(canClick)
				HidePopup();
		}
	}
	
	public void ShowPopup(string keyword){
		TextInfo.text = LanguageManager.GetStringUI(keyword);
		sharedShowPopup();
	}

	public void ShowPopup(int _levelUnlocked){
		// The level is appended straight after the text, for example the LockedInfo text followed
		// by "5".
		TextInfo.text = LanguageManager.GetStringUI("LockedInfo") + _levelUnlocked;
		sharedShowPopup();
	}

	private void sharedShowPopup(){
		engine.TherePopup = true;
		// Reset on every show, so each reopen also gets the delay before it can close.
		canClick = false;

		transform.localPosition = new Vector3(0,0,0);
		gameObject.SetActive(true);
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		gameObject.ScaleTo(1,0.1f,null);
		
		TextTitle.text = LanguageManager.GetStringUI("LOCKED");

		Invoke("timerCanClick",0.5f);

		engine.googleManager.ShowBannerAds();
	}

	void timerCanClick(){
		canClick = true;
	}

	public void HidePopup(){
		engine.TherePopup = false;
		gameObject.SetActive(false);
		
		engine.googleManager.HideBannerAds();
	}
}
