/*
 * Wraps a RectTransform as one entry of a UI list: a plain item, a header or a child, carrying an
 * id, an object-type string and an optional list of child entries. Visibility uses the
 * GameObject's active flag, while the expanded flag is only stored and toggled here. The size and
 * position helpers read or set the transform's rect, anchored position and scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class ISUIListItem
{
	public enum Type
	{
		item,
		header,
		child
	};
	
	protected RectTransform __transform;
	protected Type __type;
	
	protected List<ISUIListItem> __children;
	protected bool __expanded;
	
	protected string __id = "";
	protected string __objectType = "";
	
	// ------------------------------------------------------------------------
	// CONSTRUCTOR
	// ------------------------------------------------------------------------
	public ISUIListItem(RectTransform _transform, Type _type = Type.item, string _id = "", string _objectType = "")
	{
		__transform = _transform;
		__type = _type;
		__id = _id;
		__objectType = _objectType;
	}

	// ------------------------------------------------------------------------
	// Shows the specified object.
	// ------------------------------------------------------------------------
	public void show(bool _show)
	{
		__transform.gameObject.SetActive(_show);
	}
	
	public string getId()
	{
		return __id;
	}
	
	public string getObjectType()
	{
		return __objectType;
	}
	
	public bool isVisible()
	{
		// activeSelf reflects only this object's own flag, so it can be true while a parent is
		// inactive.
		return __transform.gameObject.activeSelf;
	}
	
	public bool isHeader()
	{
		return (__type == Type.header);
	}
	
	public bool isLoaded()
	{
		// The child list is created on the first addChild, so an entry counts as loaded only after
		// that; until then getChildren returns null.
		return (__children != null);
	}
	
	public bool isExpanded()
	{
		return __expanded;
	}
	
	public void toggleVisibility()
	{
		// Flips only the expanded flag; show is what changes the active state.
		__expanded = !__expanded;
	}
	
	public List<ISUIListItem> getChildren()
	{
		return __children;
	}
	
	public void setPosition(Vector3 _position, Vector3 _scale)
	{
		__transform.anchoredPosition3D = _position;
		__transform.transform.localScale = _scale;
	}
	
	public float getSize(bool _horizontal)
	{
		if (_horizontal) {
			return getWidth();
		}
		return getHeight();
	}
	
	public void setWidth(RectTransform.Axis _axis, float _size)
	{
		// Works for either axis despite the name, keeping the current anchors.
		__transform.SetSizeWithCurrentAnchors(_axis, _size);
	}
	
	public float getHeight()
	{
		return __transform.rect.height;
	}
	
	public float getWidth()
	{
		return __transform.rect.width;
	}
	
	public void addChild(ISUIListItem _item, bool _insertToTop = false)
	{
		if (__children == null) {
			__children = new List<ISUIListItem>();
		}
		
		// Placing the child at index 0 shifts existing children down by one.
		if (_insertToTop) {
			__children.Insert(0, _item);
		}
		else {
			__children.Add(_item);
		}
	}
	
	public RectTransform getTransform()
	{
		return __transform;
	}
}
