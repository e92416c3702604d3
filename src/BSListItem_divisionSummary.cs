using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Block of the event summary: a division and its final ranking ("Open Men: 1. Kelly Slater
/// 15.50, 2. Jordy Smith 12.00").
/// </summary>
public class BSListItem_divisionSummary : BSListItem
{
	protected override string buildLabel()
	{
		BSEventMgrModel _model = __item as BSEventMgrModel;
		if (_model == null) {
			return base.buildLabel();
		}
		List<string> _rows = new List<string>();
		List<BSEventMgtSessionParticipantResult> _results = _model.getResults();
		for (int i = 0; i < _results.Count; i++) {
			_rows.Add(_results[i].getRank() + ". " + _results[i].getName() + " " + _results[i].getScoreStr("total"));
		}
		return _model.getName() + ": " + ISString.Serialize(_rows, ", ", false);
	}
}
