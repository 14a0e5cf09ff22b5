/*
 * A medal slot in the reorder popup that handles both dragging and tapping. ctr binds a medal and
 * an index, and shows the medal's sprite with a "+stack" label. A drag hides this image and moves
 * popupReorder.HelperDrag, which carries the same sprite, under the pointer. On release,
 * popupReorder.CheckSwap(this) decides whether to swap. isDrag ties the handlers together: a
 * pointer release without a drag opens the medal info popup instead.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PrefabMedalDraggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Engine engine;
    private Image thisImage;
    private Text TextStack;
    public Medal thisMedal;
    private PopupReorder popupReorder;
    Vector2 defaultPosition;

    /// <summary>
    /// The slot index given by the popup; CheckSwap receives it through this object.
    /// </summary>
    public int thisIndex;

    bool isDrag;
    [SerializeField] private RectTransform m_DraggingPlane;

    public void ctr(PopupReorder _reorder, Engine _engine, Medal whatMedal, int _index)
    {
        if (whatMedal == null)
        {
            gameObject.SetActive(false);
            return;
        }

        popupReorder = _reorder;

        engine = _engine;
        thisMedal = whatMedal;
        thisIndex = _index;

        defaultPosition = gameObject.transform.position;

        if (thisImage == null)
        {
            thisImage = GetComponent<Image>();
        }

        if (TextStack == null)
        {
            // The label is found once by the child name "TextStack". If that child is renamed,
            // Find returns null and the GetComponent call throws.
            TextStack = gameObject.transform.Find("TextStack").GetComponent<Text>();
        }

        gameObject.SetActive(true);
        transform.localScale = new Vector3(1f, 1f, 1f);

        thisImage.sprite = AssetManager.GetSprite(thisMedal.imageName);
        TextStack.text = "+" + whatMedal.stack;
    }

    #region IBeginDragHandler implementation
    public void OnBeginDrag(PointerEventData eventData)
    {
        // This flag gates OnDrag and OnEndDrag and suppresses the tap path in OnPointerUp.
        isDrag = true;
        thisImage.enabled = false;

        popupReorder.HelperDrag.SetActive(true);
        popupReorder.HelperDrag.GetComponent<Image>().sprite = thisImage.sprite;

        SoundManager.playAudio("item_drag_start");
    }
    #endregion

    #region IDragHandler implementation
    public void OnDrag(PointerEventData data)
    {
        if (!isDrag)
            return;

        // The conversion plane follows whatever RectTransform is under the pointer, and keeps the
        // last one when the pointer is over nothing.
        if (data.pointerEnter != null && data.pointerEnter.transform as RectTransform != null)
            m_DraggingPlane = data.pointerEnter.transform as RectTransform;

        var rt = popupReorder.HelperDrag.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // The call returns false when the screen ray misses the plane; the helper then stays where
        // it was that frame.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(m_DraggingPlane, data.position, data.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
    #endregion

    #region IEndDragHandler implementation
    public void OnEndDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            isDrag = false;
            thisImage.enabled = true;

            popupReorder.HelperDrag.SetActive(false);

            // The swap is checked only after the helper is hidden and this image is shown again.
            popupReorder.CheckSwap(this);

            SoundManager.playAudio("item_drag_end");
        }
    }
    #endregion


    /// <summary>
    /// This handler is left empty but must exist: Unity's EventSystem sends pointer-up only to an
    /// object that handled pointer-down.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
    }


    #region IPointerUpHandler implementation
    /// <summary>
    /// On release the EventSystem sends pointer-up before end-drag, so isDrag is still true after a
    /// drag and the info popup opens only for a plain tap.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDrag == false)
        {
            engine.popupMedalInfo.ShowPopup(thisMedal);
        }
    }
    #endregion
}
