/*
 * Drives a bottom menu by forwarding each request to the BSMenuView passed to setView, which must
 * be called first because every other method reaches the view through getView. It keeps the screen
 * code that the view reports as selected and the banner visibility saved by hideBanner. Menu
 * clicks coming back from the view are routed to BSAppUI.showPageFromMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using UnityEngine.Networking;

public class BSMenuController : ISUIScreenController
{
	public enum Menu
	{
		None=0,
		Organization,
		Tour,
		Event,
		EventDivision,
		EventHeat,
		Athlete,
		Main,
		Spot,
		Member,
	};

    // Local data
    protected bool __hideBannerToRestore = false;
    protected string __selectedScreen = "";

    public BSMenuController(ISApplication _app, ISUIController _uiCtrl) : base(_app, _uiCtrl) {}

	protected BSAppUI getUICtrl()		{ return __uiCtrl as BSAppUI; }

	public override string getScreenCode() { return ""; }

	public void setView(BSMenuView _view)
	{
		__view = _view;
		__view.init(this);
	}

	protected BSMenuView getView()	{ return __view as BSMenuView; }

	public virtual void hideMenu() { getView().hideScreen(false); }

	/// <summary>
	/// Menu.None hides the menu unless _alwaysShow is set. The result is the view's unscaled height
	/// when the view ends up open, and 0 otherwise.
	/// </summary>
	public virtual float openMenu(Menu _menu, string _selectedScreen, bool _bannerAd=false, bool _alwaysShow=false)
	{
		if (_menu == Menu.None && !_alwaysShow)
		{
			hideMenu();
			return 0;
		}

		__selectedScreen = getView().showMenu(_menu, _selectedScreen, _bannerAd, _alwaysShow);

		return getView().isOpen() ? getView().getHeight(false) : 0;
	}

	public void hideBanner()
	{
		__hideBannerToRestore = getView().getBannerVisible();
		getView().showBannerAd(false);
	}

	/// <summary>
	/// The saved flag is cleared after use, so a second restore without a new hideBanner hides the
	/// banner.
	/// </summary>
	public void restoreBanner()
	{
		getView().showBannerAd(__hideBannerToRestore);
		__hideBannerToRestore = false;
	}

	public void highlightSelectedScreen(string _screen)
	{
		getView().highlightSelectedScreen(_screen);
	}

	public virtual void showMenuItem(string _btnScreenCode, bool _show)
	{
		getView().showMenuItem(_btnScreenCode, _show);
	}

	public virtual void setMenuLabel(string _screen, string _txt, bool _localize = true)
	{
		getView().setMenuLabel(_screen, _txt, _localize);
	}

	public virtual void showMenuItemNotifications(string _btnScreenCode, int _nb)
	{
		getView().showMenuItemNotifications(_btnScreenCode, _nb);
	}

	public string getSelectedScreen() { return __selectedScreen;}
	
	public float getHeight(bool _scaledFromCanvas=false)
	{
		if(getView().isOpen())
			return getView().getHeight(_scaledFromCanvas);
		return 0;
	}


    public void onMenuClicked(string _screenCode)
    {
        getUICtrl().showPageFromMenu(_screenCode);
    }
}
