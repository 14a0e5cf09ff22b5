/*
 * Fills one row of the equipment inventory and equips it on click. The name is drawn in the item's
 * rarity color; refine stones show a quantity and a description with no equip button, while other
 * items show their level and attack bonus. A click swaps the item into the slot at
 * engine.equipmentChangeIndex and puts the old item back in the inventory. It then closes the
 * inventory, opens the info popup for the new item, refreshes the tab, recalculates attack and
 * rewrites TextStage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabEquipmentInventory : ClickableGenericButton
{
    private Engine engine;
    
    private Equipment thisEquipment;
    
    public Image ImageItem;

    public Text TextChange;
    public Text TextNama;
    public Text TextLevel;

    public GameObject ButtonEquip;

    /// <summary>
    /// Passes a quantity of 0, which only appears in a refine stone's name, as " x0".
    /// </summary>
    public void ctr(Engine _engine, Equipment _whatEquipment)
    {
        ctr(_engine, _whatEquipment, 0);
    }

    public void ctr(Engine _engine, Equipment _whatEquipment, int quantity)
    {
        if (_whatEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        engine = _engine;
        thisEquipment = _whatEquipment;

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        if (thisEquipment == null)
        {
            Debug.Log("equipment null");
        }

        TextChange.text = LanguageManager.GetStringUI("EQUIP");
        TextNama.color = thisEquipment.getRarityColor();

        if (thisEquipment.isRefineStone)
        {
            // For example, a quantity of 5 gives the name plus " x5". The text box widens to 296
            // because the equip button is hidden, while normal rows use 179.
            TextNama.text = thisEquipment.GetName() + " x" + quantity.ToString();
            TextLevel.text = LanguageManager.GetStringUI("Refine Stone Desc");
            TextLevel.GetComponent<RectTransform>().sizeDelta = new Vector2(296f, 62f);
            ButtonEquip.SetActive(false);
        }
        else
        {
            TextNama.text = thisEquipment.GetName();
            // This produces two lines, such as the localized "Level 3" followed by "ATK +12%".
            TextLevel.text = LanguageManager.GetStringUI("Level") + " " + thisEquipment.level + "\n"
                + LanguageManager.GetStringUI("ATK") + " +" + thisEquipment.getAttack(false) + "%";
            TextLevel.GetComponent<RectTransform>().sizeDelta = new Vector2(179f, 62f);
            ButtonEquip.SetActive(true);
        }

        ImageItem.sprite = AssetManager.GetSprite(thisEquipment.SpriteName);
    }


    #region implemented abstract members of Clickable

    public override void ButtonClick(string what)
    {
        // The old item is read first, the new item is written into the slot, the old item goes
        // back to the inventory, and then the new item leaves it. An empty slot, meaning null or
        // an empty nama, is not added back.
        Equipment currentEquipment = engine.pdb.arrayEquipment[engine.equipmentChangeIndex];
        engine.pdb.arrayEquipment[engine.equipmentChangeIndex] = thisEquipment;

        if (currentEquipment != null && !string.IsNullOrEmpty(currentEquipment.nama))
        {
            Debug.Log("currentEquipment = " + currentEquipment.GetName());
            engine.pdb.arrayInventoryEquipment.Add(currentEquipment);
        }

        engine.pdb.arrayInventoryEquipment.Remove(thisEquipment);

        engine.popupEquipmentInventory.HidePopup();
        engine.popupEquipmentInfo.ShowPopup(thisEquipment);

        engine.RefreshTabEquipment();

        // Attack is recalculated before it is printed, so the shown ATK already includes the new
        // item.
        engine.pdb.CalculateNewAttack();
        engine.TextStage.text = LanguageManager.GetStringUI("ATK") + " : " + engine.pdb.getPlayerDamage().print();

        SoundManager.playAudio("sfxEquip");
    }

    #endregion
}
