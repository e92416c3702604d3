using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page view holding a list of rows (BSListItem) in a vertical layout: items built from a prefab
/// and a model object, separators, menu rows. A row click goes to onItemClicked, then to the list
/// controller; clickItem(index) is that click on the row at that index.
/// </summary>
public class BSAppScreenPageListView : BSAppScreenPageContentView
{
	/// <summary>
	/// Rows in the order they were added (separators included).
	/// </summary>
	protected List<BSListItem> __items = new List<BSListItem>();

	/// <summary>
	/// The layout each row was added to.
	/// </summary>
	protected Dictionary<BSListItem, ISUIVerticalLayout> __rowLayouts = new Dictionary<BSListItem, ISUIVerticalLayout>();

	protected float __scrollPosition = 0;

	/// <summary>
	/// Shows the page scrolled to the top.
	/// </summary>
	public virtual void open()
	{
		__scrollPosition = 0;
		showScreen();
	}

	/// <summary>
	/// Prefab of the rows added without an explicit prefab.
	/// </summary>
	protected virtual string getPrefabName()
	{
		return "list_item";
	}

	//--------------------------------------------------------------------------
	// Rows
	//--------------------------------------------------------------------------

	/// <summary>
	/// Adds a row showing _item (prefab default: getPrefabName(); layout default: the page's);
	/// a click on it calls onItemClicked with the row's item. Null when isItemValid refuses the item.
	/// </summary>
	public BSListItem addItem<T>(T _item, string _prefab = null, ISUIVerticalLayout _layout = null, bool _visible = true, bool _b5 = true, ISUIListItem.Type _type = ISUIListItem.Type.item, string _id = "", string _objectType = "", string _parentId = "")
	{
		if (!isItemValid(_item))
		{
			return null;
		}
		string prefab = string.IsNullOrEmpty(_prefab) ? getPrefabName() : _prefab;
		ISUIVerticalLayout layout = (_layout != null) ? _layout : getLayout();
		GameObject go = createRow<BSListItem>(prefab, ISUIController.PrefabType.ListItem, layout);
		BSListItem script = go.GetComponent<BSListItem>();
		if (script == null)
		{
			script = go.AddComponent<BSListItem>();
		}
		layout.addItem(go, true, _type);
		__rowLayouts[script] = layout;
		script.setItem(_item);
		// The click hands over the row's item of the moment (setItem may have replaced it).
		script.onClick.AddListener(delegate () { onItemClicked(script.getItem()); });
		__items.Add(script);
		processAddedItem(_item, script);
		return script;
	}

	public void addItems<T>(List<T> _items, string _prefab = null, ISUIVerticalLayout _layout = null)
	{
		if (_items == null)
		{
			return;
		}
		for (int i = 0; i < _items.Count; i++)
		{
			addItem(_items[i], _prefab, _layout);
		}
	}

	protected virtual bool isItemValid<T>(T _item)
	{
		return true;
	}

	/// <summary>
	/// Called for each row added, once it shows its item.
	/// </summary>
	protected virtual void processAddedItem<T>(T _item, BSListItem _script)
	{
	}

	/// <summary>
	/// Adds a label row (_label: a localization key or a text).
	/// </summary>
	public BSListItem addSeparator(string _label, bool _b2 = true, bool _b3 = true, string _prefab = "list_separator_label")
	{
		return addLabelRow<BSListItem_separatorLabel>(ISLocalization.Localize(_label), _prefab, getLayout());
	}

	/// <summary>
	/// Adds a label row with a button (_btnLabel) calling _callback; clicking the row does the same.
	/// </summary>
	public BSListItem addSeparatorButton(string _label, string _btnLabel, System.Action _callback, bool _b4 = true, bool _b5 = true, ISUIVerticalLayout _layout = null, bool _b7 = true, string _prefab = "list_separator_button")
	{
		ISUIVerticalLayout layout = (_layout != null) ? _layout : getLayout();
		BSListItem script = addLabelRow<BSListItem_separatorLabel>(ISLocalization.Localize(_label), _prefab, layout);
		BSTextButton btn = script.GetComponentInChildren<BSTextButton>(true);
		if (btn != null)
		{
			btn.setText(_btnLabel, true);
		}
		if (_callback != null)
		{
			script.onClick.AddListener(delegate () { _callback(); });
		}
		return script;
	}

	/// <summary>
	/// Adds the header row of a ranking (the data-type label).
	/// </summary>
	public BSListItem addSeparatorRankingHeader(string _label, bool _b2, ISUIVerticalLayout _layout, string _prefab)
	{
		return addLabelRow<BSListItem_raceHeader>(_label, _prefab, (_layout != null) ? _layout : getLayout());
	}

	/// <summary>
	/// Adds a menu row (label key and icon) calling _callback when clicked.
	/// </summary>
	public BSListItem addMenu(string _labelKey, BSListItem_menu.MenuIcon _icon, System.Action _callback)
	{
		BSListItem script = addLabelRow<BSListItem_menu>(_labelKey, "list_item_menu", getLayout());
		BSListItem_menu menu = script as BSListItem_menu;
		if (menu != null)
		{
			menu.setMenu(_labelKey, _icon);
		}
		if (_callback != null)
		{
			script.onClick.AddListener(delegate () { _callback(); });
		}
		return script;
	}

	/// <summary>
	/// A row that shows no model object (separator, header, menu); a separator or header row
	/// shows _label as it is.
	/// </summary>
	protected BSListItem addLabelRow<TItem>(string _label, string _prefab, ISUIVerticalLayout _layout) where TItem : BSListItem
	{
		GameObject go = createRow<TItem>(_prefab, ISUIController.PrefabType.Separator, _layout);
		BSListItem script = go.GetComponent<BSListItem>();
		if (script == null)
		{
			script = go.AddComponent<TItem>();
		}
		_layout.addItem(go, true, ISUIListItem.Type.item);
		__rowLayouts[script] = _layout;
		__items.Add(script);
		BSListItem_separatorLabel sep = script as BSListItem_separatorLabel;
		if (sep != null)
		{
			sep.setLabel(_label);
		}
		return script;
	}

	/// <summary>
	/// Removes every row (those of the page's layout and of the other layouts rows were added to).
	/// </summary>
	public virtual void emptyList()
	{
		List<ISUIVerticalLayout> layouts = new List<ISUIVerticalLayout>();
		layouts.Add(getLayout());
		foreach (KeyValuePair<BSListItem, ISUIVerticalLayout> pair in __rowLayouts)
		{
			if (pair.Value != null && !layouts.Contains(pair.Value))
			{
				layouts.Add(pair.Value);
			}
		}
		for (int i = 0; i < layouts.Count; i++)
		{
			layouts[i].emptyLayout();
		}
		__items.Clear();
		__rowLayouts.Clear();
	}

	/// <summary>
	/// Removes the row of that transform.
	/// </summary>
	public void removeItem(RectTransform _row)
	{
		if (_row == null)
		{
			return;
		}
		for (int i = __items.Count - 1; i >= 0; i--)
		{
			if (__items[i] != null && __items[i].transform == _row)
			{
				removeRow(i);
				return;
			}
		}
	}

	/// <summary>
	/// Removes the row showing that item.
	/// </summary>
	public void removeItem(object _item)
	{
		int index = findRow(_item);
		if (index >= 0)
		{
			removeRow(index);
		}
	}

	protected void removeRow(int _index)
	{
		BSListItem row = __items[_index];
		__items.RemoveAt(_index);
		ISUIVerticalLayout layout = null;
		__rowLayouts.TryGetValue(row, out layout);
		__rowLayouts.Remove(row);
		if (layout != null)
		{
			layout.removeItem(row.transform as RectTransform);
		}
		else if (row != null)
		{
			Destroy(row.gameObject);
		}
	}

	/// <summary>
	/// Index of the row showing _item (same object, or same id for model objects); -1 if none.
	/// </summary>
	protected int findRow(object _item)
	{
		if (_item == null)
		{
			return -1;
		}
		for (int i = 0; i < __items.Count; i++)
		{
			if (__items[i] != null && isSameItem(__items[i].getItem(), _item))
			{
				return i;
			}
		}
		return -1;
	}

	protected bool isSameItem(object _a, object _b)
	{
		if (_a == null || _b == null)
		{
			return false;
		}
		if (_a == _b)
		{
			return true;
		}
		BSObject oa = _a as BSObject;
		BSObject ob = _b as BSObject;
		return oa != null && ob != null && oa.GetType() == ob.GetType() && !ISString.IsEmpty(oa.getId()) && oa.getId() == ob.getId();
	}

	/// <summary>
	/// Highlights the row showing _item, and only it (null: none).
	/// </summary>
	public void setSelected(object _item, bool _b2 = false)
	{
		for (int i = 0; i < __items.Count; i++)
		{
			if (__items[i] != null)
			{
				__items[i].setSelected(isSameItem(__items[i].getItem(), _item));
			}
		}
	}

	/// <summary>
	/// Highlights the rows whose model object has one of these ids.
	/// </summary>
	public void selectMulti(List<string> _ids)
	{
		for (int i = 0; i < __items.Count; i++)
		{
			if (__items[i] == null)
			{
				continue;
			}
			BSObject o = __items[i].getItem() as BSObject;
			__items[i].setSelected(o != null && _ids != null && _ids.Contains(o.getId()));
		}
	}

	/// <summary>
	/// Redraws the row showing _item.
	/// </summary>
	public void refreshItem(object _item)
	{
		int index = findRow(_item);
		if (index >= 0)
		{
			__items[index].refresh();
		}
	}

	/// <summary>
	/// 0 is the top.
	/// </summary>
	public float getScrollPosition()
	{
		return __scrollPosition;
	}

	public void setScrollPosition(float _position)
	{
		__scrollPosition = _position;
	}

	//--------------------------------------------------------------------------
	// Clicks
	//--------------------------------------------------------------------------

	/// <summary>
	/// A click on the row at that index (in the order rows were added).
	/// </summary>
	public void clickItem(int _index)
	{
		if (_index < 0 || _index >= __items.Count || __items[_index] == null)
		{
			Debug.LogWarning("[UI] No row at index " + _index);
			return;
		}
		__items[_index].onClick.Invoke();
	}

	/// <summary>
	/// A row showing _obj was clicked; the list controller gets it as a model object.
	/// </summary>
	public virtual void onItemClicked<T>(T _obj)
	{
		BSAppScreenPageListCtrl ctrl = __ctrl as BSAppScreenPageListCtrl;
		if (ctrl != null)
		{
			ctrl.onItemClicked(_obj as BSObject);
		}
	}
}
