using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists spare equipment, with all refine stones folded into one slot showing their count.
/// </summary>
public class PopupEquipmentInventory : ClickableGenericButton {
	
	public Engine engine;
	new public Text TextTitle;
	public Text TextEmpty;
	
	public GameObject InventoryContent;
	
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
		
		TextTitle.text = LanguageManager.GetStringUI("CHANGE EQUIPMENT");
		TextEmpty.text = LanguageManager.GetStringUI("EquipmentEmpty");
		
		PlayerDatabase pdb = engine.pdb;
		
		// INVENTORY GEARS / EQUIPMENT
		if(pdb.arrayInventoryEquipment.Count <= 0){
			//INVENTORY KOSONG
			TextEmpty.gameObject.SetActive(true);
			InventoryContent.SetActive(false);
		}
		else{
			TextEmpty.gameObject.SetActive(false);
			InventoryContent.SetActive(true);

			// Sorted before counting and walking so stones and items appear in order.
			engine.pdb.ReorderEquipment();

			int numberActualToAdd = pdb.arrayInventoryEquipment.Count;
			// coutn actuall RefineMtaertial
			int countRefineMaterialActual = 0;
			for(int i = 0; i < pdb.arrayInventoryEquipment.Count;i ++){
				if(pdb.arrayInventoryEquipment[i].isRefineStone){
					countRefineMaterialActual ++;
				}
			}
			// The stones take one slot instead of countRefineMaterialActual: 10 items with 3
			// stones need 10 - 2 = 8 slots.
			numberActualToAdd -= (countRefineMaterialActual - 1);

			int maxNumber = Mathf.Max(numberActualToAdd,InventoryContent.transform.childCount);

			bool actuallyAddedRefineMaterial = false;
			int listIndex = -1;
			for(int i = 0; i < maxNumber;i ++){
				PrefabEquipmentInventory derFab = null;
				
				if(i >= InventoryContent.transform.childCount){
					// PERLU NEW
					GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/PrefabEquipmentInventory"));
					derFab = go.GetComponent<PrefabEquipmentInventory>();
					go.transform.SetParent(InventoryContent.transform);
					go.transform.localScale = new Vector3(1,1,1);
				}
				else{
					// SUDAH ADA
					GameObject go  = InventoryContent.transform.GetChild(i).gameObject;
					derFab = go.GetComponent<PrefabEquipmentInventory>();
				}

				// Slots past the folded count are emptied; with no stones numberActualToAdd is one
				// more than the list, so the list length bounds it too.
				if(i >= Mathf.Min(numberActualToAdd,pdb.arrayInventoryEquipment.Count)){
					// KOSONG
					derFab.ctr(engine,null);
				}
				else{
					// listIndex is the list index and i the slot index; they differ once later
					// stones are skipped.
					listIndex += 1;
					// KITA LOOPING AMPE DAPAT
					bool loop = false;
					int loopTime = 0;
					// Skips every stone after the first; loopTime caps the walk at 5000 steps.
					while(!loop && loopTime < 5000){
						loopTime ++;
						if(pdb.arrayInventoryEquipment[listIndex].isRefineStone){
							if(!actuallyAddedRefineMaterial){
								// BELUM ADA
								loop = true;
								actuallyAddedRefineMaterial = true;
							}
							else{
								listIndex += 1;
								loop = false;
							}
						}
						else{
							loop = true;
						}
					}

					if(pdb.arrayInventoryEquipment[listIndex].isRefineStone){
						// ADA
						derFab.ctr(engine,pdb.arrayInventoryEquipment[listIndex],countRefineMaterialActual);
					}
					else{
						// ADA
						derFab.ctr(engine,pdb.arrayInventoryEquipment[listIndex]);
					}
				}
			}
		}
		engine.googleManager.ShowBannerAds();
	}
	

	public void HidePopup(){
		gameObject.SetActive(false);
		// The info popup's particle comes back if its slot is still empty after closing.
		engine.popupEquipmentInfo.ShowParticleChange();
		engine.googleManager.HideBannerAds();
	}
	
}
