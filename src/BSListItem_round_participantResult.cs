using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of round results: rank, name and the score of the selected data column ("total",
/// "result_n", "session_n", "need_n"); its button asks to switch the column.
/// </summary>
public class BSListItem_round_participantResult : BSListItem
{
	protected string __dataType = "total";
	protected Action __onBtnDataType;

	public void setOnBtnDataTypeCallback(Action _callback)
	{
		__onBtnDataType = _callback;
	}

	/// <summary>
	/// Shows the score of that data column.
	/// </summary>
	public void setDataType(string _type)
	{
		__dataType = _type;
		refresh();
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
		BSEventMgtSessionParticipantResult _result = __item as BSEventMgtSessionParticipantResult;
		if (_result == null) {
			return base.buildLabel();
		}
		return _result.getRank() + ". " + _result.getName() + "  " + _result.getScoreStr(__dataType);
	}
}
