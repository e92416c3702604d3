using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Vertical list layout: rows are GameObjects re-parented under this transform and wrapped in
/// ISUIListItem; visible rows are stacked top-down in insertion order and the layout's height
/// follows their total. A child row belongs to the last header row added before it.
/// </summary>
public class ISUIVerticalLayout : MonoBehaviour
{
	protected List<ISUIListItem> __items = new List<ISUIListItem>();
	protected ISUIListItem __lastHeader;

	/// <summary>
	/// Removes and destroys every row.
	/// </summary>
	public void emptyLayout()
	{
		for (int i = 0; i < __items.Count; i++) {
			destroyRow(__items[i]);
		}
		__items.Clear();
		__lastHeader = null;
		refreshLayout();
	}

	/// <summary>
	/// Adds a row at the end: the GameObject moves under this layout, shown or hidden by _show,
	/// and the rows are stacked again.
	/// </summary>
	public ISUIListItem addItem(GameObject _go, bool _show, ISUIListItem.Type _type)
	{
		if (_go == null) {
			return null;
		}
		_go.transform.SetParent(transform, false);
		ISUIListItem _item = new ISUIListItem(GetRectTransform(_go), _type);
		_item.show(_show);
		if (_type == ISUIListItem.Type.header) {
			__lastHeader = _item;
		} else if (_type == ISUIListItem.Type.child && __lastHeader != null) {
			__lastHeader.addChild(_item);
		}
		__items.Add(_item);
		refreshLayout();
		return _item;
	}

	/// <summary>
	/// Removes and destroys the row of that transform (and, for a header, its child rows).
	/// </summary>
	public void removeItem(RectTransform _transform)
	{
		for (int i = 0; i < __items.Count; i++) {
			ISUIListItem _item = __items[i];
			if (_item.getTransform() != _transform) {
				continue;
			}
			__items.RemoveAt(i);
			destroyRow(_item);
			List<ISUIListItem> _children = _item.getChildren();
			if (_children != null) {
				for (int c = 0; c < _children.Count; c++) {
					__items.Remove(_children[c]);
					destroyRow(_children[c]);
				}
			}
			for (int k = 0; k < __items.Count; k++) {
				List<ISUIListItem> _siblings = __items[k].getChildren();
				if (_siblings != null) {
					_siblings.Remove(_item);
				}
			}
			if (__lastHeader == _item) {
				__lastHeader = null;
			}
			break;
		}
		refreshLayout();
	}

	/// <summary>
	/// Stacks the visible rows from the top and sets this layout's height to their total.
	/// </summary>
	protected void refreshLayout()
	{
		float _y = 0f;
		for (int i = 0; i < __items.Count; i++) {
			ISUIListItem _item = __items[i];
			if (!_item.isVisible()) {
				continue;
			}
			_item.setPosition(new Vector3(0f, 0f - _y, 0f), Vector3.one);
			_y += _item.getHeight();
		}
		RectTransform _rt = transform as RectTransform;
		if (_rt != null) {
			_rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, _y);
		}
	}

	/// <summary>
	/// Hides the row at once (so it no longer shows this frame) and destroys it.
	/// </summary>
	protected void destroyRow(ISUIListItem _item)
	{
		RectTransform _rt = _item.getTransform();
		if (_rt == null) {
			return;
		}
		_rt.gameObject.SetActive(false);
		Destroy(_rt.gameObject);
	}

	/// <summary>
	/// The RectTransform of a row object (added when its transform is a plain Transform).
	/// </summary>
	protected static RectTransform GetRectTransform(GameObject _go)
	{
		RectTransform _rt = _go.transform as RectTransform;
		if (_rt == null) {
			_rt = _go.AddComponent<RectTransform>();
		}
		return _rt;
	}
}
