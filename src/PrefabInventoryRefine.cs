/*
 * A toggleable slot used to pick equipment as refine material. ctr shows the item on a background
 * tinted by rarity and always starts unselected. Each click flips the selection: selecting
 * switches to the white selected sprite and calls menu.addMaterials, and deselecting restores the
 * rarity background and calls menu.removeMaterials.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabInventoryRefine : ClickableGenericButton
{
    private PopupEquipmentInfo menu;
    private Equipment thisEquipment;
    public Image ImageBg;
    public Image ImageItem;

    bool isSelected;

    public void ctr(PopupEquipmentInfo _menu, Equipment _whatEquipment)
    {
        if (_whatEquipment == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);

        menu = _menu;
        thisEquipment = _whatEquipment;

        // Each ctr call resets the flag, so a reused slot starts unselected.
        isSelected = false;

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        if (thisEquipment == null)
        {
            Debug.Log("equipment null");
        }

        ImageBg.sprite = AssetManager.GetSprite("UI/equipment_slot_bg");
        ImageBg.color = thisEquipment.getRarityColor();
        ImageItem.sprite = AssetManager.GetSprite(thisEquipment.SpriteName);
    }

    public override void ButtonClick(string what)
    {
        if (!isSelected)
        {
            isSelected = true;
            ImageBg.sprite = AssetManager.GetSprite("UI/equipment_slot_selected");
            // The selected sprite is shown untinted; deselecting restores the rarity color from
            // the item.
            ImageBg.color = Color.white;
            menu.addMaterials(thisEquipment);
            SoundManager.playAudio("sfxRefineSelected");
        }
        else
        {
            isSelected = false;
            ImageBg.sprite = AssetManager.GetSprite("UI/equipment_slot_bg");
            ImageBg.color = thisEquipment.getRarityColor();
            menu.removeMaterials(thisEquipment);
            // Deselecting plays the same clip as selecting, but with extra arguments passed to
            // playAudio.
            SoundManager.playAudio("sfxRefineSelected", 1f, 0.8f, 0.8f);
        }
    }
}
