/*
 * Sizes and switches a bottom menu widget whose children are BSMenuGroup objects, each tied to one
 * BSMenuController.Menu value. initView stores the widget height plus an optional safe-area bottom
 * margin in m_menuHeight. showBannerAd later resizes the widget to that base height plus the
 * banner height. showMenu shows the matching group and hides the rest, while label, visibility,
 * highlight and notification calls go only to the first active group, and clicks are handed back
 * to the controller.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BSMenuView : ISUIScreenView
{
    public BSMenuGroup[] m_menus;
    /// <summary>
    /// This is the base height without the banner; initView replaces the inspector value with the
    /// widget's height plus the safe-area margin.
    /// </summary>
    public float m_menuHeight = 175;
    public RectTransform m_mainWidget;
    public bool m_resizeFromSafeArea = false;

    // Local data
    protected bool __bannerVisible = false;

	protected BSMenuController getCtrl() { return __ctrl as BSMenuController; }

	protected override void initView()
	{
		base.initView();

		// Calculate using device safe area the margin at the bottom (can differ on iPhoneX)
		float marginBottom = m_resizeFromSafeArea?ISUnityUtils.GetDeviceSafeArea().position.y:0;
		if (marginBottom < 0) marginBottom = 0;

		// Adjusted height per phone
		Debug.Log("MENU: Current height = " + m_mainWidget.rect.height);
		Debug.Log("MENU: add margin = " + marginBottom);
		Debug.Log("MENU: Change height = " + (m_mainWidget.rect.height + marginBottom));
		m_menuHeight = m_mainWidget.rect.height + marginBottom;
		m_mainWidget.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, m_menuHeight);

		for (int i=0; i<m_menus.Length; i++)
			m_menus[i].setMenuView(this);
	}

	public float getHeight(bool _scaledFromCanvas=false)
	{
		float height = m_mainWidget.rect.height;
		if(_scaledFromCanvas)
		{
			CanvasScaler scaler = this.GetComponentInParent<CanvasScaler>();
			if(scaler != null)
			{
				// Converts canvas units to screen pixels using Screen.height over the scaler's
				// reference height; for example, 2400 over 1200 gives 2, so 175 becomes 350.
				float ratio = (float)(Screen.height) / scaler.referenceResolution.y;
				height *= ratio;
			}
		}
		return height;
	}

	public void highlightSelectedScreen(string _screen)
	{
		// Only the first active group is updated, and if no group is active the call does nothing.
		for (int i=0; i<m_menus.Length; i++)
		{
			if(m_menus[i].isActive())
			{
				m_menus[i].show(_screen);
				return;
			}
		}
	}

	public void showMenuItem(string _btnScreenCode, bool _show)
	{
		for (int i=0; i<m_menus.Length; i++)
		{
			if(m_menus[i].isActive())
			{
				m_menus[i].showMenuItem(_btnScreenCode, _show);
				return;
			}
		}
	}

	public void setMenuLabel(string _screen, string _txt, bool _localize = true)
	{
		for (int i=0; i<m_menus.Length; i++)
		{
			if(m_menus[i].isActive())
			{
				m_menus[i].setMenuLabel(_screen, _txt, _localize);
				return;
			}
		}
	}

	public void showMenuItemNotifications(string _btnScreenCode, int _nb)
	{
		for (int i=0; i<m_menus.Length; i++)
		{
			if(m_menus[i].isActive())
			{
				m_menus[i].setMenuNotifications(_btnScreenCode, _nb);
				return;
			}
		}
	}

	public string showMenu(BSMenuController.Menu _menu, string _selectedScreen, bool _bannerAd=false, bool _alwaysShow=false)
	{
		string selectedScreen = "";
		bool matchFound = false;
		for (int i=0; i<m_menus.Length; i++)
		{
			// Every group whose m_menu equals _menu is shown; if several match, the string from
			// the last one is returned, and with no match the result stays empty.
			if(_menu == m_menus[i].m_menu)
			{
				selectedScreen = m_menus[i].show(_selectedScreen);
				matchFound = true;
			}
			else
			{
				m_menus[i].hide();
			}
		}

		if (matchFound || _alwaysShow)
		{
			showScreen();
			showBannerAd(_bannerAd);
		}
		else
		{
			Debug.LogError("[MenuView] Can't find menu group: " + _menu.ToString());
			hideScreen(false);
		}

		return selectedScreen;
	}


	public bool getBannerVisible() { return __bannerVisible; }
	
	public void showBannerAd(bool _show)
	{
		__bannerVisible = _show;
		// The platform banner is requested only when resizing from the safe area, but the widget
		// height changes in both cases.
		if (m_resizeFromSafeArea)
			BSAppUI.GetInstance().showAdBanner(_show);

		float bannerHeight = _show ? getBannerHeight() : 0;
		float height = m_menuHeight + bannerHeight;
		Debug.Log("Widget = " + m_menuHeight + ", banner = " + bannerHeight);
		m_mainWidget.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
	}

	/// <summary>
	/// Starts from 50 DP divided by the device Y ratio. When a CanvasScaler is found, it divides by
	/// the same Screen.height to reference ratio used in getHeight, then adds 60 on notched iPhones
	/// or 20 otherwise. Example: yRatio 0.5 gives 100 px, a ratio of 2 gives 50, and adding 20
	/// gives 70. Without a scaler no offset is added.
	/// </summary>
	protected float getBannerHeight()
	{
		float yRatio = ISUnityUtils.GetDeviceYRatio();
		float heightDP = 50;
		float heightPix = heightDP / yRatio;
		Debug.Log("Ad height: " + heightDP + "DP, yRatio=" + yRatio + " => " + heightPix + "px");

		CanvasScaler scaler = this.GetComponentInParent<CanvasScaler>();
		if(scaler != null)
		{
			float ratio = (float)(Screen.height) / scaler.referenceResolution.y;
			if (ratio > 0)
				heightPix = heightPix / ratio;
			Debug.Log("Scaler: " + ratio + " => " + heightPix + "px");

			heightPix += ISUnityUtils.IsDeviceIPhoneWithNotch() ? 60 : 20;
		}

		return heightPix;
	}

	/// <summary>
	/// On iPhone the argument is ignored: iPad models get 90, landscape gets 32, and anything else
	/// gets 50. On other platforms, 400 or less gives 32, above 400 up to and including 720 gives
	/// 50, and above 720 gives 90.
	/// </summary>
	public static float GetSmartAdHeightDP(float _screenHeightDP)
	{
		// iOS Smart banner: 32, 50 or 90
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			if (SystemInfo.deviceModel.Contains("iPad"))
				return 90;
			else if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
				return 32;
			else
				return 50;
		}

		// Android smart banner: 32, 50 or 90
		float height = 32;
		if(_screenHeightDP > 400 && _screenHeightDP <= 720)
			height = 50;
		else if(_screenHeightDP > 720)
			height = 90;

		return height;
	}


	public void onMenuClicked(string _screenCode)
	{
		getCtrl().onMenuClicked(_screenCode);
	}
}
