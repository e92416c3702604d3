using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar: the title, the back button, the action button, the title-button marker, the loading
/// marker and the menu groups that can show under the title. Its buttons call onBtnBack,
/// onBtnAction and onBtnTitle.
/// </summary>
public class BSTopBarView : ISUIScreenView
{
	public Text m_title;
	public Text m_back;
	public Text m_action;
	public Text m_titleBtn;
	public Text m_loading;
	public Image m_background;
	public GameObject m_separator;
	public BSMenuGroup[] m_menus = new BSMenuGroup[0];
	public float m_height = 150;
	public float m_subMenuHeight = 100;
	/// <summary>
	/// Pull distance that asks for a reload.
	/// </summary>
	public float m_pullToRefresh = 150;

	protected BSTopBarController getCtrl()
	{
		return __ctrl as BSTopBarController;
	}

	protected override void initView()
	{
		base.initView();
		m_title = ensureText(m_title, "m_title", "");
		m_back = ensureText(m_back, "m_back", "<");
		m_action = ensureText(m_action, "m_action", "");
		m_titleBtn = ensureText(m_titleBtn, "m_titleBtn", "v");
		m_loading = ensureText(m_loading, "m_loading", "...");
		m_loading.gameObject.SetActive(false);
		m_action.gameObject.SetActive(false);
		m_titleBtn.gameObject.SetActive(false);
		if (m_menus == null)
		{
			m_menus = new BSMenuGroup[0];
		}
	}

	/// <summary>
	/// The given text, or a new one on a child object named _name; its text is set to _default
	/// when empty.
	/// </summary>
	protected Text ensureText(Text _txt, string _name, string _default)
	{
		if (_txt == null)
		{
			GameObject go = new GameObject(_name);
			_txt = go.AddComponent<Text>();
			go.transform.SetParent(transform, false);
		}
		if (string.IsNullOrEmpty(_txt.text))
		{
			_txt.text = _default;
		}
		return _txt;
	}

	public void setTitle(string _title)
	{
		m_title.text = _title;
	}

	public void showBtnBack(bool _show)
	{
		m_back.gameObject.SetActive(_show);
	}

	public void showActionBtn(bool _show, string _label)
	{
		m_action.text = _label;
		m_action.gameObject.SetActive(_show);
	}

	public void showTitleBtn(bool _show)
	{
		m_titleBtn.gameObject.SetActive(_show);
	}

	public void showLoading(bool _show)
	{
		m_loading.gameObject.SetActive(_show);
	}

	public void showSeparator(bool _show)
	{
		if (m_separator != null)
		{
			m_separator.SetActive(_show);
		}
	}

	public void setBackgroundColor(string _color)
	{
		if (m_background != null && ISStylesheet.HasColor(_color))
		{
			m_background.color = ISStylesheet.GetColor(_color);
		}
	}

	/// <summary>
	/// Shows the group of that menu and hides the others; returns its height (0: none shown).
	/// </summary>
	public float openMenu(BSMenuController.Menu _menu, string _selectedScreen)
	{
		bool shown = false;
		for (int i = 0; i < m_menus.Length; i++)
		{
			if (_menu != BSMenuController.Menu.None && m_menus[i].m_menu == _menu)
			{
				m_menus[i].show(_selectedScreen);
				shown = true;
			}
			else
			{
				m_menus[i].hide();
			}
		}
		return shown ? m_subMenuHeight : 0;
	}

	public void showMenuItem(string _screenCode, bool _show)
	{
		for (int i = 0; i < m_menus.Length; i++)
		{
			m_menus[i].showMenuItem(_screenCode, _show);
		}
	}

	public float getHeight(bool _addSubMenu)
	{
		float height = m_height;
		if (_addSubMenu)
		{
			for (int i = 0; i < m_menus.Length; i++)
			{
				if (m_menus[i].isActive())
				{
					height += m_subMenuHeight;
					break;
				}
			}
		}
		return height;
	}

	//--------------------------------------------------------------------------
	// Buttons
	//--------------------------------------------------------------------------

	public void onBtnBack()
	{
		getCtrl().onBtnBack();
	}

	public void onBtnAction()
	{
		getCtrl().onBtnAction();
	}

	public void onBtnTitle()
	{
		getCtrl().onBtnTitle();
	}

	/// <summary>
	/// Close: leaves the selected entity's screens together (BSAppUI.onTopBarClose).
	/// </summary>
	public void onBtnClose()
	{
		(ISUIController.Instance as BSAppUI).onTopBarClose();
	}
}
