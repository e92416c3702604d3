using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of a heat: its number, its status and its participants in ranking order with their totals
/// ("heat 1 (finished): 1. Kelly Slater 15.50, 2. Jordy Smith 12.00").
/// </summary>
public class BSListItem_heat : BSListItem
{
	protected override string buildLabel()
	{
		BSEventMgtHeat _heat = __item as BSEventMgtHeat;
		if (_heat == null) {
			return base.buildLabel();
		}
		List<BSEventMgtHeatParticipant> _ranking = _heat.computeRanking();
		List<string> _rows = new List<string>();
		for (int i = 0; i < _ranking.Count; i++) {
			_rows.Add(_ranking[i].getRank() + ". " + BSAppUI.FormatHeatParticipantName(_ranking[i], true) + " " + BSEventMgtSessionParticipantResult.FormatScore(_ranking[i].getTotal()));
		}
		return "heat " + (_heat.getIndexInRound() + 1) + " (" + _heat.getStatus() + "): " + ISString.Serialize(_rows, ", ", false);
	}
}
