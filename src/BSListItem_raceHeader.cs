using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Header row of a ranking: shows the label of the current data column; its button asks to
/// switch the column.
/// </summary>
public class BSListItem_raceHeader : BSListItem
{
	protected string __text = "";
	protected Action __onBtnDataType;

	public void setLabel(string _text)
	{
		__text = (_text == null) ? "" : _text;
		refresh();
	}

	public void setOnBtnDataTypeCallback(Action _callback)
	{
		__onBtnDataType = _callback;
	}

	/// <summary>
	/// The data-type button's handler.
	/// </summary>
	public void onBtnDataType()
	{
		if (__onBtnDataType != null) {
			__onBtnDataType();
		}
	}

	protected override string buildLabel()
	{
		return __text;
	}
}
