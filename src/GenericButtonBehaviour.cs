using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on a button and sends its object's name to clickable, or to the engine when no clickable
/// is set. A button set to false ignores clicks; the callers grey it out themselves.
/// </summary>
public class GenericButtonBehaviour : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	public ClickableGenericButton clickable;
	public Engine engine;
	/// <summary>
	/// Clicks on release instead of press, for buttons inside scroll lists.
	/// </summary>
	public bool clickOnMouseUp = false;

	private bool buttonEnabled = true;

	public void SetButtonState(bool state)
	{
		buttonEnabled = state;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!clickOnMouseUp)
		{
			DoClick();
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (clickOnMouseUp)
		{
			DoClick();
		}
	}

	private void DoClick()
	{
		if (!buttonEnabled)
		{
			return;
		}
		if (clickable != null)
		{
			clickable.ButtonClick(gameObject.name);
		}
		else if (engine != null)
		{
			engine.ButtonClick(gameObject.name);
		}
	}
}
