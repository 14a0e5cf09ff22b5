/*
 * Shows one equipped slot and lets the player change, re-roll or refine its item. ShowPopup stores
 * the item in thisEquipment, which every other method reads. An empty slot (null or blank nama)
 * gets only the change button and a highlight particle. Refining has two phases. ShowRefineMenu
 * slides the item up and fills ContentRefine from the inventory, and addMaterials and
 * removeMaterials build arrayRefineMaterials while previewing the result in green.
 * ButtonStartRefine then takes the materials out of the inventory and commits, while
 * ButtonCancelRefine drops the preview.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PopupEquipmentInfo : ClickableGenericButton {

	public Engine engine;
	public GameObject BlackScreenPopup;

	/// <summary>
	/// Set only by ShowPopup and may be null. RefreshEquipmentInfo reads it without a null check,
	/// and ShowPopup calls that only in the non-empty branch.
	/// </summary>
	private Equipment thisEquipment;
	new public Text TextTitle;
	public GameObject HolderEquipment;

	public Text TextNama;
	public Image BgItem;
	public Image ImageItem;
	public Text TextLevel;
	public Text TextStatus;
	public GameObject ButtonRefine;
	public Text TextRefine;
	public GameObject ButtonReroll;
	public Text TextReroll;
	public GameObject ButtonChange;
	public Text TextChange;
	public GameObject ParticleChange;

	public GameObject BgNormal;
	public GameObject BgRefine;

	public GameObject HolderRefine;
	public Text TextTitleRefine;
	public Text TextStartRefine;
	public Text TextCancel;
	public GameObject ContentRefine;

	/// <summary>
	/// Inventory items chosen as refine material for thisEquipment. It is cleared on each
	/// ShowRefineMenu, and on ButtonStartRefine its entries are removed from the inventory.
	/// </summary>
	public List<Equipment> arrayRefineMaterials = new List<Equipment>();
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

	/// <summary>
	/// PopupEquipmentInventory.HidePopup calls this to bring the change highlight back if the slot
	/// is still empty after browsing.
	/// </summary>
	public void ShowParticleChange(){
		if(thisEquipment == null || string.IsNullOrEmpty(thisEquipment.nama)){
			ParticleChange.gameObject.SetActive(true);
		}
	}

	public override void ButtonClick (string what)
	{
		if(what == "ButtonClose"){
			HidePopup();
		}
		else if(what == "ButtonChange"){
			// The inventory popup opens on top and the highlight is hidden until
			// ShowParticleChange restores it.
			engine.popupEquipmentInventory.ShowPopup();

			ParticleChange.gameObject.SetActive(false);

			SoundManager.playAudio("sfxClick");
		}
		else if(what == "ButtonRefine"){
			ShowRefineMenu();

			SoundManager.playAudio("sfxClick");
		}
		else if(what == "ButtonReroll"){
			engine.popupRerollEquipment.ShowPopup(thisEquipment);
			SoundManager.playAudio("sfxClick");
		}
		else if(what == "ButtonStartRefine"){
			// START ADD REFINE EXP
			if(arrayRefineMaterials.Count > 0){


				// The selected items leave the inventory before thisEquipment processes them.
				// List.Remove on an item no longer present just returns false.
				foreach(Equipment current in arrayRefineMaterials){
					engine.pdb.arrayInventoryEquipment.Remove(current);
				}
				thisEquipment.ProcessRefineMaterial();


				// Colours go back to brown and white because the values shown are now real, not
				// the green preview set by addMaterials.
				TextLevel.color = Misc.GetColor(64,41,10,1);
				TextStatus.color = Misc.GetColor(255,255,255,1);

				RefreshEquipmentInfo(false);

				// Reopening the refine menu rebuilds the list from the smaller inventory and
				// empties the selection, so another refine can start at once.
				ShowRefineMenu();

				// Attack is recalculated after the item changed, and then every medal prefab is
				// refreshed to match.
				engine.pdb.CalculateNewAttack();

				#region Refresh UI can nasty stats change
				engine.RefreshAllMedalPrefab();
				#endregion
				ParticleManager.Create("ParticleUpgrade",ImageItem.transform.position);
				
				SoundManager.playAudio("sfxRefineWeapon");
			}
		}
		else if(what == "ButtonCancelRefine"){
			// Undoes ShowRefineMenu's layout: the holder returns from y = 120 to 0, and the normal
			// buttons and background come back.
			HolderEquipment.MoveTo(new Vector2(0,0),0.2f,null);
			HolderRefine.SetActive(false);
			ButtonRefine.gameObject.SetActive(true);
			ButtonChange.gameObject.SetActive(true);
			ButtonReroll.gameObject.SetActive(true);
			BgNormal.SetActive(true);
			BgRefine.SetActive(false);

			TextLevel.color = Misc.GetColor(64,41,10,1);
			TextStatus.color = Misc.GetColor(255,255,255,1);
			
			// The item's pending material is cleared before the refresh with false, so current
			// values show. arrayRefineMaterials itself is emptied on the next ShowRefineMenu.
			thisEquipment.clearRefineMaterial();
			RefreshEquipmentInfo(false);


			SoundManager.playAudio("sfxCancel");
		}
	}

	// ARTS
	public void ShowPopup(Equipment what){

		engine.TherePopup = true;
		thisEquipment = what;

		// The popup sits at y = 20, with the black screen behind it at the origin.
		transform.localPosition = new Vector3(0,20,0);
		gameObject.SetActive(true);

		BlackScreenPopup.transform.localPosition = new Vector3(0,0,0);
		BlackScreenPopup.gameObject.SetActive(true);



		transform.localScale = new Vector3(1.1f,1.1f,1.1f);
		gameObject.ScaleTo(1,0.1f,null);


		// Each open starts in the normal layout, even if the popup was last closed with the refine
		// menu up.
		HolderEquipment.transform.localPosition = new Vector3(0,0,0);
		HolderRefine.SetActive(false);
		ButtonRefine.gameObject.SetActive(true);
		ButtonChange.gameObject.SetActive(true);
		BgNormal.SetActive(true);
		BgRefine.SetActive(false);
		ButtonReroll.gameObject.SetActive(true);

		TextTitle.text = LanguageManager.GetStringUI("EQUIPMENT");
		TextRefine.text = LanguageManager.GetStringUI("REFINE");
		TextChange.text = LanguageManager.GetStringUI("CHANGE");

		// For an empty slot only the change button stays useful; refine and re-roll are hidden
		// since there is nothing to refine or re-roll.
		if(thisEquipment == null || string.IsNullOrEmpty(thisEquipment.nama)){
			TextNama.gameObject.SetActive(false);
			ImageItem.gameObject.SetActive(false);
			TextLevel.gameObject.SetActive(false);
			ButtonRefine.gameObject.SetActive(false);
			ButtonReroll.gameObject.SetActive(false);
			ParticleChange.gameObject.SetActive(true);
			TextStatus.gameObject.SetActive(false);
		}
		else{
			TextNama.gameObject.SetActive(true);
			ImageItem.gameObject.SetActive(true);
			TextLevel.gameObject.SetActive(true);
			ButtonRefine.gameObject.SetActive(true);
			ParticleChange.gameObject.SetActive(false);


			TextLevel.color = Misc.GetColor(64,41,10,1);
			TextStatus.color = Misc.GetColor(255,255,255,1);

			RefreshEquipmentInfo(false);

		}


		engine.googleManager.ShowBannerAds();
	}
	
	private void HidePopup(){
		engine.TherePopup = false;
		gameObject.SetActive(false);
		BlackScreenPopup.gameObject.SetActive(false);

		engine.googleManager.HideBannerAds();
	}

	/// <summary>
	/// useRefineExp is true from addMaterials and removeMaterials, giving preview values, and false
	/// from the committed paths. A set-bonus line, or a locked label, is added below the stats.
	/// </summary>
	public void RefreshEquipmentInfo(bool useRefineExp){
		TextNama.text = thisEquipment.GetName();
		
		// PICTURE
		ImageItem.sprite = AssetManager.GetSprite(thisEquipment.SpriteName);

		string levelText = LanguageManager.GetStringUI("Level") + " " + thisEquipment.getLevel(useRefineExp);
		// N0 adds thousands separators, for example "Exp: 12,345/" followed by maxExp.
		levelText += "\n" + LanguageManager.GetStringUI("Exp") + ": " + thisEquipment.getExp(useRefineExp).ToString("N0") + "/" + thisEquipment.maxExp;
		TextLevel.text = levelText;

		TextStatus.gameObject.SetActive(true);
		string stats = thisEquipment.getInfoString(useRefineExp, engine.pdb.skillEnhancedWeaponsNumber);
		Equipment.enumWeaponSet set = thisEquipment.getWeaponSet(engine.pdb);
		// Counts the non-null equipped slots whose item belongs to the same weapon set as this
		// one.
		int equippedCount = 0;

		if(set != Equipment.enumWeaponSet.setLocked){
			foreach(Equipment current in engine.pdb.arrayEquipment){
				if(current != null){
					if(current.getWeaponSet(engine.pdb) == set){
						equippedCount ++;
					}
				}
			}

			// Each bonus table is indexed by count minus one: two equipped sharp weapons read
			// sharpWeaponSetBonus[1].
			if(set == Equipment.enumWeaponSet.setBluntWeapon){
				stats += "\n\n<color=#FFCE00>[" + equippedCount + "] " + LanguageManager.GetStringUI("Blunt Weapon Set") + ":</color> " +
					"<color=#FFFFFF>" + LanguageManager.GetStringUI("Monster Gold") + " +" + Tuning.bluntWeaponSetBonus[equippedCount-1] + "%</color>";
			}
			else if(set == Equipment.enumWeaponSet.setSharpWeapon){
				stats += "\n\n<color=#51E9FF>[" + equippedCount + "] " + LanguageManager.GetStringUI("Sharp Weapon Set") + ":</color> " +
					"<color=#FFFFFF>" + LanguageManager.GetStringUI("ATK") + " +" + Tuning.sharpWeaponSetBonus[equippedCount-1] + "%</color>";
			}
			else if(set == Equipment.enumWeaponSet.setPocketWeapon){
				stats += "\n\n<color=#17FF22>[" + equippedCount + "] " + LanguageManager.GetStringUI("Pocket Weapon Set") + ":</color> " +
					"<color=#FFFFFF>" + LanguageManager.GetStringUI("Attack Speed") + " +" + Tuning.pocketWeaponSetBonus[equippedCount-1] + "%</color>";
			}
		}
		else{
			// A locked set shows only a label in Tuning.colorEquipmentSetLocked, with no bonus
			// line.
			stats += "\n\n<color=" + Tuning.colorEquipmentSetLocked + ">";
			stats += LanguageManager.GetStringUI("Set Locked") + "</color> ";
		}


		TextStatus.text = stats;

		// COLOR
		TextNama.color = thisEquipment.getRarityColor();
		BgItem.color = thisEquipment.getRarityColor();
	}

	private void ShowRefineMenu(){
		// Moving the holder 120 units up leaves room for the refine list below it.
		HolderEquipment.MoveTo(new Vector2(0,120),0.2f,null);
		HolderRefine.SetActive(true);
		ButtonRefine.gameObject.SetActive(false);
		ButtonChange.gameObject.SetActive(false);
		ButtonReroll.gameObject.SetActive(false);
		BgNormal.SetActive(false);
		BgRefine.SetActive(true);

		TextTitleRefine.text = LanguageManager.GetStringUI("REFINE MATERIALS");
		TextStartRefine.text = LanguageManager.GetStringUI("REFINE");
		TextCancel.text = LanguageManager.GetStringUI("CANCEL");

		// Both the local selection and the item's pending material are reset, so each refine
		// session starts empty.
		arrayRefineMaterials.Clear();
		thisEquipment.clearRefineMaterial();

		// Reorder Sih
		if(engine.pdb.arrayInventoryEquipment.Count > 1)
			engine.pdb.ReorderEquipment();

		#region INVENTORY
		// Same slot reuse as the costume list: children are created only when missing, and slots
		// past the inventory get null.
		int maxNumber = Mathf.Max(engine.pdb.arrayInventoryEquipment.Count,ContentRefine.transform.childCount);
		for(int i = 0; i < maxNumber;i ++){
			PrefabInventoryRefine derFab = null;
			
			if(i >= ContentRefine.transform.childCount){
				// PERLU NEW
				GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/PrefabInventoryRefine"));
				derFab = go.GetComponent<PrefabInventoryRefine>();
				go.transform.SetParent(ContentRefine.transform);
				go.transform.localScale = new Vector3(1,1,1);
			}
			else{
				// SUDAH ADA
				GameObject go  = ContentRefine.transform.GetChild(i).gameObject;
				derFab = go.GetComponent<PrefabInventoryRefine>();
			}
			
			// Slots past the inventory are passed null to show as empty; every other slot gets
			// this popup and its item.
			if(i >= engine.pdb.arrayInventoryEquipment.Count){
				// KOSONG
				derFab.ctr(this,null);
			}
			else{
				// ADA
				derFab.ctr(this,engine.pdb.arrayInventoryEquipment[i]);
			}
		}
		#endregion
	}

	/// <summary>
	/// The Contains check keeps each item once in the list. The green colours mark the level and
	/// stats as a preview.
	/// </summary>
	public void addMaterials(Equipment what){

		if(!arrayRefineMaterials.Contains(what)){
			arrayRefineMaterials.Add(what);
		}

		TextLevel.color = Misc.GetColor(8,131,26,1);
		TextStatus.color = Misc.GetColor(51,255,77,1);

		thisEquipment.addMaterial(what,engine.pdb);

		RefreshEquipmentInfo(true);
	}

	public void removeMaterials(Equipment what){
		arrayRefineMaterials.Remove(what);

		thisEquipment.removeMaterial(what,engine.pdb);

		RefreshEquipmentInfo(true);

		// Once the last material is removed, the colours revert to normal, although the info was
		// just refreshed in preview mode.
		if(arrayRefineMaterials.Count <= 0){
			TextLevel.color = Misc.GetColor(64,41,10,1);
			TextStatus.color = Misc.GetColor(255,255,255,1);
		}
	}
}
