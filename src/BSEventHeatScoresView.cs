using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page content of one heat's scores: one row per participant, in heat order, with its jersey,
/// rank, total, each run's score ("-" when not scored) and its workout final.
/// </summary>
public class BSEventHeatScoresView : BSAppScreenPageContentView {
	public void setHeat(BSEventMgtHeat _heat) {
		getLayout().emptyLayout();
		_heat.computeRanking();
		List<BSEventMgtHeatParticipant> _participants = _heat.getParticipants();
		for (int i = 0; i < _participants.Count; i++) {
			BSEventMgtHeatParticipant _p = _participants[i];
			string _row = BSAppUI.FormatHeatParticipantName(_p, true) + (_p.isJudgingEmpty() ? "" : " (" + _p.getJudging().getJerseyColor() + ")");
			_row += ": rank " + _p.getRank() + ", " + BSEventMgtSessionParticipantResult.FormatScore(_p.getTotal());
			List<BSEventMgtHeatRun> _runs = _p.getRuns();
			for (int r = 0; r < _runs.Count; r++) {
				float _score = _runs[r].getScore();
				_row += " | run " + (_runs[r].getIndex() + 1) + ": " + (_score < 0f ? "-" : BSEventMgtSessionParticipantResult.FormatScore(_score));
			}
			if (!ISString.IsEmpty(_p.getWorkoutFinal())) {
				_row += " | " + _p.getWorkoutFinal();
			}
			addDivItem(_row, "list_item");
		}
	}
}
