/*
 * Shows a short achievement banner that needs no input and hides itself. ShowPopup fills the text
 * and image, puts the banner diffY below its rest point, then slides it up to the origin while
 * every part fades in over wkt seconds. After 3.5 seconds TimerGone slides it up by diffY and
 * fades it out. HidePopup then deactivates it once that fade has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupAchievementClear : MonoBehaviour {
	public Engine engine;
	public GameObject ImageBg;
	public Text TextTitle;
	public Text TextNamaAchievement;
	public Text TextReward;
	public GameObject ImageAchievement;
	public GameObject ImageReward;

	/// <summary>
	/// Vertical travel in local units: the banner enters from y = -50 and leaves towards y = +50.
	/// </summary>
	float diffY = 50;
	float wkt = 0.5f;


	void Start () {
		gameObject.SetActive(false);
	}
	
	public void ShowPopup(Achievement what){
		transform.localPosition = new Vector3(0,-diffY,0);
		gameObject.SetActive(true);

		TextTitle.text = LanguageManager.GetStringUI("ACHIEVEMENT COMPLETE!!");
		TextNamaAchievement.text = LanguageManager.GetStringUI(what.nama) + "\n" + LanguageManager.GetStringUI(what.nama + " Desc");
		ImageAchievement.GetComponent<Image>().sprite = AssetManager.GetSprite(what.SpriteName);

		gameObject.MoveTo(new Vector2(0,0),wkt,null);

		TextReward.text = "+"+ what.diamondReward;

		// Fade In
		ImageBg.gameObject.FadeIn(wkt,null);
		TextTitle.gameObject.FadeIn(wkt,null);
		TextNamaAchievement.gameObject.FadeIn(wkt,null);
		ImageAchievement.gameObject.FadeIn(wkt,null);
		TextReward.gameObject.FadeIn(wkt,null);
		ImageReward.gameObject.FadeIn(wkt,null);


		// CancelInvoke drops any pending TimerGone or HidePopup from an earlier banner. Without
		// it, a second achievement arriving mid-display could be hidden early by the old schedule.
		CancelInvoke();
		Invoke("TimerGone",3.5f);
	}

	public void TimerGone(){
		// Fade Away
		gameObject.MoveTo(new Vector2(0,diffY),wkt,null);
		ImageBg.gameObject.FadeOut(wkt,null);
		TextTitle.gameObject.FadeOut(wkt,null);
		TextNamaAchievement.gameObject.FadeOut(wkt,null);
		ImageAchievement.gameObject.FadeOut(wkt,null);
		TextReward.gameObject.FadeOut(wkt,null);
		ImageReward.gameObject.FadeOut(wkt,null);

		// The extra 0.1 s puts deactivation at 0.6 s, after the 0.5 s move and fades have ended.
		Invoke("HidePopup",wkt + 0.1f);
	}

	public void HidePopup(){
		
		gameObject.SetActive(false);
	}


}
