using System.Collections.Generic;

/// <summary>
/// Row of the event review: the participant with its prize money and its points for each tour
/// division of its division ("Kelly Slater – 500 – Pro Tour – Open: 120").
/// </summary>
public class BSListItem_participantRanking : BSListItem
{
	protected override string buildLabel()
	{
		BSOrganizationEventParticipant _participant = __item as BSOrganizationEventParticipant;
		string _label = base.buildLabel() + " – " + _participant.getPrizeMoney();
		BSEventDivision _division = BSApp.Instance.getDivision(_participant.getIdDivision());
		List<string> _tours = _division != null ? _division.getTourDivisions() : new List<string>();
		for (int i = 0; i < _tours.Count; i++) {
			_label += " – " + BSApp.Instance.getObjectNameFromCache("tour_division:" + _tours[i]) + ": " + _participant.getTourPoints(_tours[i]);
		}
		return _label;
	}
}
