/*
 * Shows one achievement icon. Its sprite comes from the achievement that engine.pdb returns for
 * typeAchievement, and a click opens the achievement popup for it. Ctr caches the Image and the
 * Achievement, so it must run before RefreshImage or ButtonClick.
 */
using UnityEngine.UI;
using UnityEngine;

public class PrefabAchievement : ClickableGenericButton
{
    public Engine engine;
    private Image thisImage;

    public Achievement.enumAchievement typeAchievement;
    private Achievement thisAchievement;

    public void Ctr()
    {
        if (thisImage == null)
        {
            thisImage = GetComponent<Image>();
        }

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        // The Contains check keeps repeated Ctr calls from registering the same icon twice.
        if (!engine.arrayPrefabAchievement.Contains(this))
        {
            engine.arrayPrefabAchievement.Add(this);
        }

        // The achievement is looked up only once; changing typeAchievement after the first Ctr has
        // no effect.
        if (thisAchievement == null)
        {
            thisAchievement = engine.pdb.getAchievement(typeAchievement);
        }

        thisImage.sprite = AssetManager.GetSprite(thisAchievement.SpriteName);
    }

    public override void ButtonClick(string what)
    {
        engine.popupAchievement.ShowPopup(thisAchievement);
    }

    public void RefreshImage()
    {
        if (!thisAchievement.cleared)
        {
            // An uncleared achievement is drawn dark grey at 0.65 alpha; a cleared one is drawn
            // white at full opacity.
            thisImage.color = Misc.GetColor(80f, 80f, 80f, 0.65f);
        }
        else
        {
            thisImage.color = Misc.GetColor(255f, 255f, 255f, 1f);
        }
    }
}
