using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the list screens. A reload empties the list, fetches (reloadContentRaw) and comes back
/// through reloadContent_back, which adds the rows through the hooks beforeReload, processItems,
/// manageEmptyList and afterReload. A row click reaches onItemClickedRaw.
/// </summary>
public abstract class BSAppScreenPageListCtrl : BSAppScreenPageCtrl
{
	/// <summary>
	/// Id of the object whose list is shown (event, division, organization …).
	/// </summary>
	protected string __id = "";

	protected float __savedScrollPosition = 0;

	public BSAppScreenPageListCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}

	protected BSAppScreenPageListView getView()
	{
		return __view as BSAppScreenPageListView;
	}

	/// <summary>
	/// Saves the scroll position and empties the list before the fetch.
	/// </summary>
	public override void reloadContent(bool _manualReload = false)
	{
		if (!isViewInit())
		{
			return;
		}
		BSAppScreenPageListView view = getView();
		if (view != null)
		{
			__savedScrollPosition = view.getScrollPosition();
			view.emptyList();
		}
		base.reloadContent(_manualReload);
	}

	/// <summary>
	/// Fetch result: ends the reload, then (view still shown) adds the processed items with the
	/// view's prefab.
	/// </summary>
	protected virtual void reloadContent_back<T>(List<T> _items)
	{
		reloadDone();
		if (!isViewInit())
		{
			return;
		}
		if (_items == null)
		{
			_items = new List<T>();
		}
		beforeReload(_items);
		_items = processItems(_items);
		if (_items.Count == 0 && manageEmptyList())
		{
			return;
		}
		getView().addItems(_items);
		afterReload(_items);
		restoreScrollPosition();
	}

	protected virtual void beforeReload<T>(List<T> _items)
	{
	}

	/// <summary>
	/// Filters or sorts the fetched items; the default keeps them.
	/// </summary>
	protected virtual List<T> processItems<T>(List<T> _items)
	{
		return _items;
	}

	/// <summary>
	/// Called for an empty result: true when the screen handled it (nothing more is added).
	/// </summary>
	protected virtual bool manageEmptyList()
	{
		return false;
	}

	protected virtual void afterReload<T>(List<T> _items)
	{
	}

	protected void restoreScrollPosition()
	{
		BSAppScreenPageListView view = getView();
		if (view != null)
		{
			view.setScrollPosition(__savedScrollPosition);
		}
	}

	/// <summary>
	/// A row was clicked (called by the view).
	/// </summary>
	public void onItemClicked(BSObject _item)
	{
		onItemClickedRaw(_item, true);
	}

	protected virtual void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
	{
	}
}
