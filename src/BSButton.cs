using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button widget: wraps the UnityEngine.UI.Button of its own GameObject (added when the object
/// has none); disabled buttons are not interactable.
/// </summary>
public class BSButton : MonoBehaviour
{
	protected Button __button;

	protected void Awake()
	{
		getButton();
	}

	/// <summary>
	/// The wrapped Button, added to this GameObject on first need.
	/// </summary>
	protected Button getButton()
	{
		if (__button == null) {
			__button = GetComponent<Button>();
			if (__button == null) {
				__button = gameObject.AddComponent<Button>();
			}
		}
		return __button;
	}

	public void setEnabled(bool _enabled)
	{
		getButton().interactable = _enabled;
	}
}
