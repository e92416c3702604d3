using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A popup: a scene object, inactive while closed. show activates it and hands it its params;
/// the popup closes itself (closePopup) before it queues its callback.
/// </summary>
public abstract class ISPopupModule : MonoBehaviour
{
	protected Dictionary<string, object> __params = new Dictionary<string, object>();

	/// <summary>
	/// The code a generic popup is opened by (e.g. "popup_question"); empty for the popups that
	/// the UI controller reaches through its fields.
	/// </summary>
	public virtual string getName()
	{
		return "";
	}

	/// <summary>
	/// Fills the popup from its params; called each time it is shown.
	/// </summary>
	protected virtual void init(Dictionary<string, object> _params)
	{
	}

	public void show(Dictionary<string, object> _params)
	{
		__params = (_params != null) ? _params : new Dictionary<string, object>();
		gameObject.SetActive(true);
		init(__params);
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public bool isOpen()
	{
		return gameObject.activeSelf;
	}

	/// <summary>
	/// The close (cross) button.
	/// </summary>
	public virtual void onBtnClose()
	{
		closePopup();
	}

	protected virtual void closePopup()
	{
		hide();
	}
}
