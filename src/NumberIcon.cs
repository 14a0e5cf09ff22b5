using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled icon with a number beside it (a job reward) that drifts up and fades; busy while
/// animating and free again once the fade callback runs.
/// </summary>
public class NumberIcon : MonoBehaviour
{
    public Image ImageIcon;
    public Text TextNumber;

    bool isavailable = true;

    public void ctr(string _image, string _text, Vector2 post)
    {
        isavailable = false;

        gameObject.SetActive(true);

        ImageIcon.sprite = AssetManager.GetSprite(_image);
        TextNumber.text = _text;
        Misc.SetColorAlpha(ImageIcon.gameObject, 1f);
        Misc.SetColorAlpha(TextNumber.gameObject, 1f);
        transform.position = post;

        post.y += 0.5f;
        // Rises like a floating text: 0.5 world units over 0.8s, fading out over the last 0.4s.
        gameObject.MoveToWorldPosition(post, 0.8f);
        ImageIcon.gameObject.FadeTo(0f, 0.4f, 0.4f);
        TextNumber.gameObject.FadeTo(0f, 0.4f, 0.4f, HideOnFinish);
    }

    public void HideOnFinish()
    {
        isavailable = true;
        gameObject.SetActive(false);
    }

    public bool GetIsAvailable()
    {
        return isavailable;
    }
}
