using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One list row showing a model object in a BSText label: the object's getName() when it has
/// one, else its text. A click (onBtnClicked) fires onClick; a selected row is marked with "> ".
/// </summary>
public class BSListItem : MonoBehaviour
{
	/// <summary>Fired by a click on the row.</summary>
	public UnityEvent onClick = new UnityEvent();

	protected object __item;
	protected bool __selected = false;
	protected BSText __label;

	/// <summary>
	/// Shows that object in the row.
	/// </summary>
	public void setItem(object _item)
	{
		__item = _item;
		refresh();
	}

	public object getItem()
	{
		return __item;
	}

	/// <summary>
	/// The row's click handler.
	/// </summary>
	public void onBtnClicked()
	{
		onClick.Invoke();
	}

	public void setSelected(bool _selected)
	{
		__selected = _selected;
		refresh();
	}

	/// <summary>
	/// Redraws the row from its object.
	/// </summary>
	public virtual void refresh()
	{
		getLabel().setText((__selected ? "> " : "") + buildLabel(), false);
	}

	/// <summary>
	/// The text the row shows for its object.
	/// </summary>
	protected virtual string buildLabel()
	{
		return GetObjectLabel(__item);
	}

	/// <summary>
	/// The row's label: the first BSText under the row, else one made on a child "label".
	/// </summary>
	protected BSText getLabel()
	{
		if (__label == null) {
			__label = GetComponentInChildren<BSText>(true);
			if (__label == null) {
				GameObject _go = new GameObject("label");
				_go.transform.SetParent(transform, false);
				__label = _go.AddComponent<BSText>();
			}
		}
		return __label;
	}

	/// <summary>
	/// A text for any object: a string as it is, the result of a public parameterless
	/// getName() when the type has one, else ToString(); "" for null.
	/// </summary>
	public static string GetObjectLabel(object _item)
	{
		if (_item == null) {
			return "";
		}
		string _s = _item as string;
		if (_s != null) {
			return _s;
		}
		MethodInfo _getName = _item.GetType().GetMethod("getName", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
		if (_getName != null && _getName.ReturnType == typeof(string)) {
			string _name = _getName.Invoke(_item, null) as string;
			return (_name == null) ? "" : _name;
		}
		return _item.ToString();
	}
}
