using System;
using System.Collections.Generic;

/// <summary>
/// A snapshot of the heat being scored, sent to the other devices: the heat, its status and
/// duration, and each participant's name, jersey, rank and total (after computeRanking).
/// </summary>
public class BSDelegationHeatInfo
{
	protected JSONObject __json = new JSONObject();

	public BSDelegationHeatInfo()
	{
	}

	public void initFromHeat(BSEventMgtHeat _heat)
	{
		__json = new JSONObject();
		if (_heat == null) {
			return;
		}
		__json.AddField("id", _heat.getId());
		__json.AddField("id_division", _heat.getDivisionId());
		__json.AddField("id_round", _heat.getRoundId());
		__json.AddField("index", _heat.getIndexInRound());
		__json.AddField("status", (int)_heat.getStatus());
		__json.AddField("duration", _heat.getDuration());
		JSONObject participants = new JSONObject(JSONObject.Type.ARRAY);
		List<BSEventMgtHeatParticipant> ranking = _heat.computeRanking();
		for (int i = 0; i < ranking.Count; ++i) {
			BSEventMgtHeatParticipant participant = ranking[i];
			JSONObject item = new JSONObject();
			item.AddField("id_user", participant.getUserId());
			item.AddField("name", participant.getName(false, false));
			item.AddField("jersey_color", participant.isJudgingEmpty() ? "" : participant.getJudging().getJerseyColor());
			item.AddField("rank", participant.getRank());
			item.AddField("total", participant.getTotal());
			participants.Add(item);
		}
		__json.AddField("participants", participants);
	}

	public JSONObject exportToJSON()
	{
		return __json;
	}
}
