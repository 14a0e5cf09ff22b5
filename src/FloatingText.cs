/*
 * Shows one pooled text label at a world position, drifts it up half a unit over 0.8 s and fades
 * it out, passing HideOnFinish to the fade. HideOnFinish deactivates the label and sets the
 * availability flag that NumberManager checks before reusing it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    Text thisText;

    bool isavailable = true;

    public void ctr(string _text, Vector2 post)
    {
        isavailable = false;

        gameObject.SetActive(true);

        if (thisText == null){thisText = gameObject.GetComponent<Text>();}

        thisText.text = _text;
        thisText.color = Color.white;
        transform.position = post;

        post.y += 0.5f;
        gameObject.MoveToWorldPosition(post, 0.8f);
        gameObject.FadeTo(0f, 0.4f, 0.4f, HideOnFinish);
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
