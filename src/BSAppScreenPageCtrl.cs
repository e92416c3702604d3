using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the app's page controllers: typed access to the app and the UI, the headers (top bar
/// and menus) of a page, and the reload cycle (reloadContent → reloadContentRaw → reloadDone).
/// </summary>
public abstract class BSAppScreenPageCtrl : ISUIScreenController
{
	public BSAppScreenPageCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}

	protected BSApp getApp()
	{
		return __app as BSApp;
	}

	protected BSAppUI getUICtrl()
	{
		return __uiCtrl as BSAppUI;
	}

	protected BSAppScreenPageView getPageView()
	{
		return __view as BSAppScreenPageView;
	}

	/// <summary>
	/// Top-bar title (a localization key or a text). If it's empty, the topbar won't show.
	/// Default: the screen code without "page_", plus "_topbar_title".
	/// </summary>
	public virtual string getTopbarTitle()
	{
		return getScreenCode().Replace("page_", "") + "_topbar_title";
	}

	/// <summary>
	/// Shows the top bar (or hides it when the title is empty) with a fresh set of buttons and
	/// opens the top and bottom menus with _selectedScreen highlighted (default: this screen).
	/// </summary>
	protected void initHeaders(string _selectedScreen = "")
	{
		BSAppUI ui = getUICtrl();
		if (ui == null)
		{
			return;
		}
		string selected = string.IsNullOrEmpty(_selectedScreen) ? getScreenCode() : _selectedScreen;

		string title = getTopbarTitle();
		if (string.IsNullOrEmpty(title))
		{
			ui.hideTopBar();
		}
		else
		{
			ui.showTopBar(title);
			ui.showMenuInTopBar(getMenuTop(), selected);
		}

		BSAppScreenPageView view = getPageView();
		BSMenuController.Menu bottomMenu = BSMenuController.Menu.None;
		if (view != null && view.m_menuBottom)
		{
			bottomMenu = view.m_menu;
		}
		ui.showMenu(bottomMenu, selected);
	}

	/// <summary>
	/// The menu shown in the top bar: the view's menu unless the view puts it at the bottom.
	/// </summary>
	protected virtual BSMenuController.Menu getMenuTop()
	{
		BSAppScreenPageView view = getPageView();
		if (view == null || view.m_menuBottom)
		{
			return BSMenuController.Menu.None;
		}
		return view.m_menu;
	}

	/// <summary>
	/// Extra top-bar buttons; screens that have some call it from openRaw.
	/// </summary>
	public virtual void initAdditionalTopBarActions()
	{
	}

	protected void startLoading()
	{
		getUICtrl().startLoading();
	}

	protected void stopLoading()
	{
		getUICtrl().stopLoading();
	}

	/// <summary>
	/// Reloads the content while the view is shown, with the loading indicator on until reloadDone.
	/// _manualReload asks for fresh data.
	/// </summary>
	public virtual void reloadContent(bool _manualReload = false)
	{
		if (!isViewInit())
		{
			return;
		}
		startLoading();
		reloadContentRaw(_manualReload);
	}

	/// <summary>
	/// Fetches the content; its callback calls reloadDone.
	/// </summary>
	protected virtual void reloadContentRaw(bool _manualReload = false)
	{
		reloadDone();
	}

	/// <summary>
	/// Ends a reload cycle (callbacks call it before checking that the view is still shown).
	/// </summary>
	protected void reloadDone()
	{
		if (getUICtrl() != null)
		{
			getUICtrl().stopLoading();
			getUICtrl().updateLastPageUpdate();
		}
	}
}
