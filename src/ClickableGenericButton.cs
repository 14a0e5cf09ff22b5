using UnityEngine;

/// <summary>
/// Base of every script that takes the clicks of its buttons; a GenericButtonBehaviour passes its
/// object's name here.
/// </summary>
public abstract class ClickableGenericButton : MonoBehaviour
{
	public abstract void ButtonClick(string what);
}
