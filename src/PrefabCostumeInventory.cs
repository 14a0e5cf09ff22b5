/*
 * Fills one row of the costume inventory from a Costume: its localized name and description, its
 * sprite, and either an "ACTIVE" label with a pink background or a change button with a yellow
 * background. Clicking the row makes that costume the player's, rebuilds the hero, refreshes the
 * equipment tab, closes the inventory popup, and plays a particle and a sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabCostumeInventory : ClickableGenericButton
{
    private Engine engine;

    private Image thisImage;

    private Costume thisCostume;

    public Image ImageItem;

    public Text TextChange;
    public Text TextNama;
    public Text TextDesc;

    public GameObject ButtonChange;
    public Text TextActive;


    /// <summary>
    /// A null costume hides the row and returns early, leaving the previous engine and costume
    /// fields untouched.
    /// </summary>
    public void ctr(Engine _engine, Costume _whatCostume)
    {
        if (_whatCostume == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (thisImage == null)
        {
            thisImage = GetComponent<Image>();
        }

        gameObject.SetActive(true);

        engine = _engine;
        thisCostume = _whatCostume;

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        if (thisCostume == null)
        {
            Debug.Log("Costume null");
        }

        TextChange.text = LanguageManager.GetStringUI("CHANGE");
        TextNama.text = LanguageManager.GetStringUI(thisCostume.nama);
        TextDesc.text = LanguageManager.GetStringUI(thisCostume.desc);

        ImageItem.sprite = AssetManager.GetSprite(thisCostume.SpriteName);

        // This is a reference comparison, so only the exact instance stored in pdb.playerCostume
        // counts as active.
        if (thisCostume == engine.pdb.playerCostume)
        {
            ButtonChange.SetActive(false);
            TextActive.gameObject.SetActive(true);
            TextActive.text = LanguageManager.GetStringUI("ACTIVE");
            thisImage.color = Misc.GetColor(255f, 182f, 193f, 1f);
        }
        else
        {
            ButtonChange.SetActive(true);
            TextActive.gameObject.SetActive(false);
            thisImage.color = Misc.GetColor(255f, 251f, 122f, 1f);
        }
    }


    #region implemented abstract members of Clickable

    /// <summary>
    /// The what argument is ignored; any click routed here equips this row's costume.
    /// </summary>
    public override void ButtonClick(string what)
    {
        engine.pdb.playerCostume = thisCostume;
        // This is called after the assignment so the hero is rebuilt from the new costume.
        engine.Hero.ForceUpdate();

        engine.RefreshTabEquipment();
        engine.popupInventoryCostume.HidePopup();

        ParticleManager.Create("ParticleChangeCostume", engine.Hero.transform.position);

        SoundManager.playAudio("sfxEquip");
    }

    #endregion
}
