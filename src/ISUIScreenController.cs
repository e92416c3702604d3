using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of one screen (or of a header such as the menu or the top bar). It owns the screen's
/// view, opens it with params and answers whether the screen may be left.
/// </summary>
public abstract class ISUIScreenController
{
	protected ISApplication __app;
	protected ISUIController __uiCtrl;
	protected ISUIScreenView __view;

	public ISUIScreenController(ISApplication _app, ISUIController _uiCtrl)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;
	}

	/// <summary>
	/// The code the screen is registered and looked up by (e.g. "page_org_list").
	/// </summary>
	public abstract string getScreenCode();

	/// <summary>
	/// Attaches the view found in the scene (first open) and runs openRaw, which shows the view.
	/// Refuses when no view exists for the screen code.
	/// </summary>
	public void open(Dictionary<string, object> _params, bool _fromReload = false)
	{
		if (__view == null && __uiCtrl != null)
		{
			ISUIScreenView view = __uiCtrl.findScreenView(getScreenCode());
			if (view != null)
			{
				attachView(view);
			}
		}
		if (__view == null)
		{
			Debug.LogError("[UI] No view for screen " + getScreenCode());
			return;
		}
		if (_params == null)
		{
			_params = new Dictionary<string, object>();
		}
		openRaw(_params, _fromReload);
	}

	/// <summary>
	/// Fills and shows the view. _fromReload asks for fresh data (cache bypassed).
	/// </summary>
	protected virtual void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
	{
		if (__view != null)
		{
			__view.showScreen();
		}
	}

	/// <summary>
	/// Binds the view to this controller and lets the view initialise itself.
	/// </summary>
	public void attachView(ISUIScreenView _view)
	{
		__view = _view;
		if (__view != null)
		{
			__view.init(this);
		}
	}

	public virtual void hideScreen(bool _cleanUp = false)
	{
		if (__view != null)
		{
			__view.hideScreen(_cleanUp);
		}
	}

	/// <summary>
	/// Answers through the callback whether the screen may be left. The default says yes, later
	/// (queued), like the overrides do.
	/// </summary>
	public virtual void canClose(Action<bool> _callback)
	{
		ISEventProcessor.QueueEvent(_callback, true);
	}

	/// <summary>
	/// Back pressed: false when the screen used the press itself (e.g. a form stepping back one
	/// field), true to leave the screen.
	/// </summary>
	public virtual bool goBack()
	{
		return true;
	}

	public virtual bool hasInternalHistory()
	{
		return false;
	}

	/// <summary>
	/// Top-bar Apply button.
	/// </summary>
	public virtual void apply()
	{
	}

	/// <summary>
	/// Top-bar Share button.
	/// </summary>
	public virtual void share()
	{
	}

	/// <summary>
	/// True while the view exists and is shown.
	/// </summary>
	public bool isOpen()
	{
		return __view != null && __view.isOpen();
	}

	/// <summary>
	/// Same as isOpen; async callbacks check it because the screen may have been left meanwhile.
	/// </summary>
	protected bool isViewInit()
	{
		return isOpen();
	}
}
