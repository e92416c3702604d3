using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Header row of a ranking: shows the label of the current data column; its button asks to
/// switch the column.
/// </summary>
public class BSListItem_raceHeader : BSListItem_separatorLabel
{
	protected Action __onBtnDataType;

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
}
