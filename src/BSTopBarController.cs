using System;
using System.Collections.Generic;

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

	protected string __actionScreen = "";
	protected Dictionary<string, object> __actionParams;
	protected Action __actionCallback;
	protected Action __titleCallback;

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
		getView().showScreen();
		setTitle(_title, _localize, true);
		showBtnBack(_back);
		hideActionBtn();
		showTitleBtn(null);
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
		getView().setTitle((_title == null) ? "" : (_localize ? ISLocalization.Localize(_title) : _title));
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
		setAction("", "", null, null);
	}

	/// <summary>
	/// The action button opens _screen with _params, or routes a "popup_*" code to showPopup.
	/// The bar has a single place for the button: _placement is not used.
	/// </summary>
	public void initActionBtn(BtnAction _action, string _screen, string _placement, Dictionary<string, object> _params)
	{
		setAction(_action.ToString(), _screen, _params, null);
	}

	public void initActionBtnWithCallback(BtnAction _action, Action _callback, string _placement)
	{
		setAction(_action.ToString(), "", null, _callback);
	}

	/// <summary>
	/// Sets what the action button does (a callback, else a screen or "popup_*" code with its
	/// params) and shows it labelled _label; an empty label hides it.
	/// </summary>
	protected void setAction(string _label, string _screen, Dictionary<string, object> _params, Action _callback)
	{
		__actionScreen = (_screen == null) ? "" : _screen;
		__actionParams = _params;
		__actionCallback = _callback;
		getView().showActionBtn(_label != "", _label);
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

	/// <summary>
	/// A page's content was updated; the bar shows no update time, so nothing is kept.
	/// </summary>
	public void updateLastUpdate()
	{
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
