/*
 * Shows one guardian's icon and opens the guardian popup with a click sound when pressed. Awake
 * makes sure a GenericButtonBehaviour routes clicks here on mouse-up. ctr sets the engine, the
 * guardian and the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefabGuardian : ClickableGenericButton
{
    public Engine engine;
    private Image thisImage;
    public Guardian thisGuardian;

    void Awake()
    {
        // An existing GenericButtonBehaviour is reused if one is present; otherwise one is added,
        // so the prefab works either way.
        GenericButtonBehaviour button = GetComponent<GenericButtonBehaviour>() ? GetComponent<GenericButtonBehaviour>() : gameObject.AddComponent<GenericButtonBehaviour>();
        button.clickable = this;
        button.clickOnMouseUp = true;
    }

    public void ctr(Engine _engine, Guardian _whatGuardian)
    {
        engine = _engine;
        thisGuardian = _whatGuardian;

        if (thisImage == null)
        {
            thisImage = GetComponent<Image>();
        }

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        thisImage.sprite = AssetManager.GetSprite(thisGuardian.SpriteName);
    }

    public override void ButtonClick(string what)
    {
        engine.popupGuardian.ShowPopup(thisGuardian);
        SoundManager.playAudio("sfxClick");
    }
}
