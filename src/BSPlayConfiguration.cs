using System;
using System.Collections.Generic;

/// <summary>
/// A play that can be recorded in a team sport (a shot, a foul, a substitution ...), as the play
/// catalogue (BSPlayConfigurationMgr) lists it; the scoring screen records a play by its id and
/// reads nothing else of it. Also holds the line-up helpers of team games.
/// </summary>
public class BSPlayConfiguration
{
	/// <summary>
	/// How judges' screens show player names: abbreviated or first name.
	/// </summary>
	public enum DisplayNameType
	{
		Abbreviation = 0,
		FirstName = 1
	}

	protected string __playId = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// A play of the catalogue: its colour, its id, the roles of the players it involves ("all",
	/// "team", "oncourt" ...), an optional follow-up play (e.g. the assist of a goal), its menu
	/// group and three values; only the id is kept.
	/// </summary>
	public BSPlayConfiguration(string _color, string _playId, string _role1, string _role2, string _role3, BSPlayConfiguration _followUp, string _group, int _value1, int _value2, int _value3)
	{
		__playId = _playId;
	}

	public string getPlayId()
	{
		return __playId;
	}

	// ======================================================
	// LINE-UPS
	// ======================================================

	/// <summary>
	/// The players of the roster that are in the line-up (user id to override text of
	/// BSUserRoster.exportOverrideData), in roster order, as copies with the line-up's number,
	/// position and game status applied. The roster itself is not changed.
	/// </summary>
	public static List<BSUserRoster> BuildFinalLineup(List<BSUserRoster> _roster, Dictionary<string, string> _lineup)
	{
		List<BSUserRoster> lineup = new List<BSUserRoster>();
		if (_roster == null || _lineup == null) {
			return lineup;
		}
		for (int i = 0; i < _roster.Count; ++i) {
			BSUserRoster player = _roster[i];
			if (player == null || !_lineup.ContainsKey(player.getIdUser())) {
				continue;
			}
			BSUserRoster copy = new BSUserRoster(player);
			copy.importOverrideData(_lineup[player.getIdUser()]);
			lineup.Add(copy);
		}
		return lineup;
	}

	/// <summary>
	/// The position id of the sport (BSSports.GetPlayingPositionsForSport) that a free text names:
	/// the id itself ("soccer_gk"), its short form ("gk", "GK"), or "" when none matches.
	/// </summary>
	public static string FindPositionInSport(BSApp.Sport _sport, string _text)
	{
		if (ISString.IsEmpty(_text)) {
			return "";
		}
		string text = _text.Trim().ToLower().Replace(' ', '_');
		List<string> positions = BSSports.GetPlayingPositionsForSport(_sport);
		for (int i = 0; i < positions.Count; ++i) {
			if (positions[i] == text) {
				return positions[i];
			}
		}
		for (int i = 0; i < positions.Count; ++i) {
			int sep = positions[i].IndexOf('_');
			if (sep >= 0 && positions[i].Substring(sep + 1) == text) {
				return positions[i];
			}
		}
		return "";
	}
}
