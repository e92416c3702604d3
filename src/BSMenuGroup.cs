using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One group of menu buttons (bottom menu or top-bar menu), one button per screen code in
/// m_screens, labelled by the keys in m_labels (default: the code). The highlighted button is
/// marked with "> ", notifications are shown as " (n)". A button click opens its screen through
/// the menu view (BSMenuView.onMenuClicked), or the UI when the group has no menu view.
/// </summary>
public class BSMenuGroup : MonoBehaviour
{
	public BSMenuController.Menu m_menu;
	public string[] m_screens = new string[0];
	public string[] m_labels = new string[0];

	protected BSMenuView __menuView;
	protected string __selected = "";
	protected Dictionary<string, Text> __buttons;
	protected Dictionary<string, string> __labels = new Dictionary<string, string>();
	protected Dictionary<string, int> __notifications = new Dictionary<string, int>();

	public void setMenuView(BSMenuView _view)
	{
		__menuView = _view;
	}

	public bool isActive()
	{
		return gameObject.activeSelf;
	}

	/// <summary>
	/// Shows the group with _selectedScreen highlighted when it is one of its buttons (else the
	/// highlight stays); returns the highlighted screen code.
	/// </summary>
	public string show(string _selectedScreen)
	{
		gameObject.SetActive(true);
		buildButtons();
		if (_selectedScreen != null && __buttons.ContainsKey(_selectedScreen))
		{
			__selected = _selectedScreen;
		}
		refreshButtons();
		return __selected;
	}

	public void hide()
	{
		gameObject.SetActive(false);
	}

	public void showMenuItem(string _screenCode, bool _show)
	{
		buildButtons();
		Text btn;
		if (__buttons.TryGetValue(_screenCode, out btn))
		{
			btn.gameObject.SetActive(_show);
		}
	}

	public void setMenuLabel(string _screenCode, string _txt, bool _localize = true)
	{
		buildButtons();
		if (!__buttons.ContainsKey(_screenCode))
		{
			return;
		}
		__labels[_screenCode] = _localize ? ISLocalization.Localize(_txt) : _txt;
		refreshButtons();
	}

	public void setMenuNotifications(string _screenCode, int _nb)
	{
		__notifications[_screenCode] = _nb;
		refreshButtons();
	}

	/// <summary>
	/// A click on the button of that screen.
	/// </summary>
	public void onButtonClicked(string _screenCode)
	{
		if (__menuView != null)
		{
			__menuView.onMenuClicked(_screenCode);
		}
		else if (BSAppUI.GetInstance() != null)
		{
			BSAppUI.GetInstance().showPageFromMenu(_screenCode);
		}
	}

	/// <summary>
	/// One child object per screen code, holding the label and the button.
	/// </summary>
	protected void buildButtons()
	{
		if (__buttons != null)
		{
			return;
		}
		__buttons = new Dictionary<string, Text>();
		for (int i = 0; i < m_screens.Length; i++)
		{
			string code = m_screens[i];
			if (string.IsNullOrEmpty(code) || __buttons.ContainsKey(code))
			{
				continue;
			}
			GameObject go = new GameObject(code);
			Text txt = go.AddComponent<Text>();
			Button btn = go.AddComponent<Button>();
			btn.onClick.AddListener(delegate () { onButtonClicked(code); });
			go.transform.SetParent(transform, false);
			__buttons.Add(code, txt);
			if (!__labels.ContainsKey(code))
			{
				string key = (m_labels != null && i < m_labels.Length && !string.IsNullOrEmpty(m_labels[i])) ? m_labels[i] : code;
				__labels[code] = ISLocalization.Localize(key);
			}
		}
		refreshButtons();
	}

	protected void refreshButtons()
	{
		if (__buttons == null)
		{
			return;
		}
		foreach (KeyValuePair<string, Text> pair in __buttons)
		{
			string label = __labels.ContainsKey(pair.Key) ? __labels[pair.Key] : pair.Key;
			int nb = 0;
			__notifications.TryGetValue(pair.Key, out nb);
			if (nb > 0)
			{
				label += " (" + nb + ")";
			}
			if (pair.Key == __selected)
			{
				label = "> " + label;
			}
			pair.Value.text = label;
		}
	}
}
