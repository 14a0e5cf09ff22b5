/*
 * Lists the player's costumes with the count owned and the ATK bonus that count gives. ShowPopup
 * reads engine.pdb, then fills the child slots under InventoryContent, reusing existing children
 * and creating only as many as are missing. The close button or Escape hides it. Showing and
 * hiding also show and hide the banner ads.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupCostumeInventory : ClickableGenericButton {
	
	public Engine engine;
	/// <summary>
	/// new hides a TextTitle member inherited from ClickableGenericButton, so this popup writes to
	/// its own field.
	/// </summary>
	new public Text TextTitle;

	public GameObject InventoryContent;
	public Text TextCostumeOwned;
	public Text TextCostumeATK;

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
		if(what == "ButtonClose"){
			HidePopup();
		}
	}

	// ARTS
	public void ShowPopup(){
		transform.localPosition = new Vector3(0,0,0);
		gameObject.SetActive(true);
		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		gameObject.ScaleTo(1,0.1f,null);

		PlayerDatabase pdb = engine.pdb;

		TextTitle.text = LanguageManager.GetStringUI("CHANGE COSTUME");

		TextCostumeOwned.text = LanguageManager.GetStringUI("Costumes Owned") + " : " + pdb.ArrayCostume.Count;
		// The first costume gives nothing and each extra one adds 10%: 4 costumes give (4 - 1) *
		// 10 = 30%.
		int atkBonus = (pdb.ArrayCostume.Count - 1) * 10;
		TextCostumeATK.text = LanguageManager.GetStringUI("ATK Bonus") + " +" + atkBonus +"%";

		InventoryContent.SetActive(true);
		// The loop covers the larger of costume count and existing children. Children are never
		// destroyed, so leftover slots are passed null to show as empty.
		int maxNumber = Mathf.Max(pdb.ArrayCostume.Count,InventoryContent.transform.childCount);
		for(int i = 0; i < maxNumber;i ++){
			PrefabCostumeInventory derFab = null;

			if(i >= InventoryContent.transform.childCount){
				// PERLU NEW
				GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/PrefabCostumeInventory"));
				derFab = go.GetComponent<PrefabCostumeInventory>();
				go.transform.SetParent(InventoryContent.transform);
				// SetParent keeps the world transform, so the scale is reset to 1 under the new
				// parent.
				go.transform.localScale = new Vector3(1,1,1);
			}
			else{
				// SUDAH ADA
				GameObject go  = InventoryContent.transform.GetChild(i).gameObject;
				derFab = go.GetComponent<PrefabCostumeInventory>();
			}

			if(i >= pdb.ArrayCostume.Count){
				// KOSONG
				derFab.ctr(engine,null);
			}
			else{
				// Walks the list from the end, so the last element shows first: with 3 costumes,
				// slot 0 gets index 2 and slot 2 gets index 0.
				int costumeIndex = (pdb.ArrayCostume.Count - 1) - i;
				derFab.ctr(engine,pdb.ArrayCostume[costumeIndex]);
			}
		}


		// Banner ads stay up only while the popup is open; HidePopup hides them again.
		engine.googleManager.ShowBannerAds();
	}

	
	public void HidePopup(){
		gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();
	}


}
