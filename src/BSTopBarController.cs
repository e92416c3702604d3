using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller of the top bar: title (optionally a button), back button, one action button that
/// opens a screen, a "popup_*" code or a callback, a menu group shown under the title, and the
/// loading indicator.
/// </summary>
public class BSTopBarController : ISUIScreenController
{
	public enum BtnAction
	{
		Add,
		Delete,
		SettingsRight
	};

	protected string __title = "";
	protected bool __hasAction = false;
	protected BtnAction __action;
	protected string __actionScreen = "";
	protected string __actionPlacement = "right";
	protected Dictionary<string, object> __actionParams;
	protected Action __actionCallback;
	protected Action __titleCallback;
	protected float __lastUpdate = 0;

	public BSTopBarController(ISApplication _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}

	public override string getScreenCode()
	{
		return "";
	}

	protected BSAppUI getUICtrl()
	{
		return __uiCtrl as BSAppUI;
	}

	protected BSTopBarView getView()
	{
		return __view as BSTopBarView;
	}

	public void setView(BSTopBarView _view)
	{
		attachView(_view);
	}

	/// <summary>
	/// Shows the bar for a new screen: title, back button, no action button, no title button.
	/// </summary>
	public void open(string _title, bool _back, bool _localize, bool _menu)
	{
		__hasAction = false;
		__actionCallback = null;
		__actionScreen = "";
		__actionParams = null;
		__titleCallback = null;
		getView().showScreen();
		setTitle(_title, _localize, true);
		showBtnBack(_back);
		getView().showActionBtn(false, "");
		getView().showTitleBtn(false);
	}

	/// <summary>
	/// An empty title is ignored unless _force.
	/// </summary>
	public void setTitle(string _title, bool _localize = true, bool _force = false)
	{
		if (string.IsNullOrEmpty(_title) && !_force)
		{
			return;
		}
		__title = (_title == null) ? "" : (_localize ? ISLocalization.Localize(_title) : _title);
		getView().setTitle(__title);
	}

	public string getTitle()
	{
		return __title;
	}

	public void showBtnBack(bool _show)
	{
		getView().showBtnBack(_show);
	}

	public void setBackgroundColor(string _color)
	{
		getView().setBackgroundColor(_color);
	}

	public void hideActionBtn()
	{
		__hasAction = false;
		__actionCallback = null;
		getView().showActionBtn(false, "");
	}

	/// <summary>
	/// The action button opens _screen with _params, or routes a "popup_*" code to showPopup.
	/// </summary>
	public void initActionBtn(BtnAction _action, string _screen, string _placement, Dictionary<string, object> _params)
	{
		__hasAction = true;
		__action = _action;
		__actionScreen = (_screen == null) ? "" : _screen;
		__actionPlacement = _placement;
		__actionParams = _params;
		__actionCallback = null;
		getView().showActionBtn(true, _action.ToString());
	}

	public void initActionBtnWithCallback(BtnAction _action, Action _callback, string _placement)
	{
		__hasAction = true;
		__action = _action;
		__actionScreen = "";
		__actionPlacement = _placement;
		__actionParams = null;
		__actionCallback = _callback;
		getView().showActionBtn(true, _action.ToString());
	}

	/// <summary>
	/// Makes the title a button calling _callback.
	/// </summary>
	public void showTitleBtn(Action _callback)
	{
		__titleCallback = _callback;
		getView().showTitleBtn(_callback != null);
	}

	public void showMenuItem(string _screenCode, bool _show)
	{
		getView().showMenuItem(_screenCode, _show);
	}

	/// <summary>
	/// Shows the menu group of the top bar (none: hidden); returns its height.
	/// </summary>
	public float openMenu(BSMenuController.Menu _menu, string _selectedScreen)
	{
		return getView().openMenu(_menu, _selectedScreen);
	}

	/// <summary>
	/// Height of the bar (0 when hidden), plus its menu group when _addSubMenu.
	/// </summary>
	public float getMenuHeight(bool _addSubMenu = true)
	{
		if (!getView().isOpen())
		{
			return 0;
		}
		return getView().getHeight(_addSubMenu);
	}

	public void showLoading()
	{
		getView().showLoading(true);
	}

	public void hideLoading()
	{
		getView().showLoading(false);
	}

	/// <summary>
	/// Pull to refresh: true (and the loading shown) once the list is pulled past the threshold.
	/// </summary>
	public bool showLoadingStatus(float _scrollY)
	{
		bool reload = _scrollY < -getView().m_pullToRefresh;
		if (reload)
		{
			showLoading();
		}
		return reload;
	}

	public void updateLastUpdate()
	{
		__lastUpdate = Time.time;
	}

	public void showSeparator(bool _show)
	{
		getView().showSeparator(_show);
	}

	//--------------------------------------------------------------------------
	// Clicks (from the view)
	//--------------------------------------------------------------------------

	/// <summary>
	/// Back: a screen that uses the press itself (form stepping back a field) keeps it; otherwise
	/// the previous screen of the history.
	/// </summary>
	public void onBtnBack()
	{
		BSAppUI ui = getUICtrl();
		ISUIScreenController current = ui.getCurrentScreen();
		if (current != null && !current.goBack())
		{
			return;
		}
		ui.gotoPreviousScreen();
	}

	public void onBtnAction()
	{
		if (!__hasAction)
		{
			return;
		}
		if (__actionCallback != null)
		{
			__actionCallback();
		}
		else if (__actionScreen.StartsWith("popup_"))
		{
			getUICtrl().showPopup(__actionScreen, __actionParams);
		}
		else if (__actionScreen != "")
		{
			getUICtrl().showScreen(__actionScreen, __actionParams, true);
		}
	}

	public void onBtnTitle()
	{
		if (__titleCallback != null)
		{
			__titleCallback();
		}
	}
}
