/*
 * Presents one Equipment item in a modal, with its name and background tinted by rarity colour,
 * its sprite, level and stats text. The title defaults to "CRAFTING COMPLETE", or a caller can
 * pass another title. It sets engine.TherePopup while shown, and the Thanks button or Escape
 * clears it. Unlike the other popups, it leaves banner ads alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCraftingComplete : ClickableGenericButton {
	
	public Engine engine;
	new public Text TextTitle;
	public Text TextNama;
	public Text TextInfo;
	public Text TextThanks;
	public Image ImageBg;
	public Image ImageItem;
	
	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			HidePopup();
		}
	}
	
	public override void ButtonClick (string what)
	{
		if(what == "ButtonThanks"){
			HidePopup();
		}
	}

	public void ShowPopup(Equipment what){
		ShowPopup(what,"CRAFTING COMPLETE");
	}
	
	// ARTS
	public void ShowPopup(Equipment what,string title){
		engine.TherePopup = true;
		transform.localPosition = new Vector3(0,0,0);
		gameObject.SetActive(true);
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		gameObject.ScaleTo(1,0.1f,null);
		
		TextTitle.text = LanguageManager.GetStringUI(title);
		TextThanks.text = LanguageManager.GetStringUI("THANKS");
		
		TextNama.text = what.GetName();
		// The same rarity colour tints both the name text and the background image.
		TextNama.color = what.getRarityColor();
		ImageBg.color = what.getRarityColor();
		
		// PICTURE
		ImageItem.sprite = AssetManager.GetSprite(what.SpriteName);
		string info = LanguageManager.GetStringUI("Level") + " " + what.level;
		info += "\n" + what.getInfoString(false);
		TextInfo.text = info;
		
	}

	
	public void HidePopup(){
		engine.TherePopup = false;
		gameObject.SetActive(false);
	}
	
}
