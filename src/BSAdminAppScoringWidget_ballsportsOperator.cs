using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Single-game scoring widget of a ball sport: it shows the game it scores (the two teams, their
/// score, the plays of the event's sport from BSPlayConfigurationMgr and the play-by-play) and
/// owns the scoring operator of that game. The operator starts and ends the game, records plays
/// (team 0 = home, 1 = away; a player by its place in the team's line-up), sets each team's score
/// and line-up; each change is stored at once.
/// </summary>
public class BSAdminAppScoringWidget_ballsportsOperator : MonoBehaviour
{
	public Text m_title;
	public Text m_score;
	public Text m_plays;
	public Text m_log;

	protected BSAdminAppScoringCtrlOperator __scoring;

	/// <summary>
	/// The game to score; its event is the current event.
	/// </summary>
	public void setHeat(string _eventId, BSEventMgtHeat _heat)
	{
		getScoring().setHeat(_heat);
		refresh();
	}

	/// <summary>
	/// The operator of this widget, created on first use.
	/// </summary>
	public BSAdminAppScoringCtrl getScoring()
	{
		if (__scoring == null)
		{
			__scoring = new BSAdminAppScoringCtrlOperator(this, BSAdminApp.Instance, BSAdminAppUI.GetInstance());
		}
		return __scoring;
	}

	protected List<BSPlayConfiguration> getPlays()
	{
		return BSPlayConfigurationMgr.GetPlaysForSport(BSAdminApp.Instance.getCurrentEvent().getSingleGameSport());
	}

	/// <summary>
	/// The team at that place (0 = home, 1 = away), null when none.
	/// </summary>
	protected BSEventMgtHeatParticipant getTeam(int _team)
	{
		BSEventMgtHeat heat = getScoring().getHeat();
		List<BSEventMgtHeatParticipant> teams = heat != null ? heat.getParticipants() : new List<BSEventMgtHeatParticipant>();
		return (_team >= 0 && _team < teams.Count) ? teams[_team] : null;
	}

	protected void refresh()
	{
		BSEventMgtHeat heat = getScoring().getHeat();
		if (heat == null) return;
		BSEventMgtHeatParticipant home = getTeam(0);
		BSEventMgtHeatParticipant away = getTeam(1);
		if (m_title != null) m_title.text = (home != null ? home.getName(false, false) : "") + " – " + (away != null ? away.getName(false, false) : "");
		if (m_score != null) m_score.text = getScore(home) + " – " + getScore(away) + " (" + ISLocalization.Localize("common_heat_status_" + heat.getStatus().ToString()) + ")";
		List<BSPlayConfiguration> plays = getPlays();
		string txt = "";
		for (int i = 0; i < plays.Count; i++) txt += (i > 0 ? ", " : "") + i + " " + ISLocalization.Localize(plays[i].getPlayId());
		if (m_plays != null) m_plays.text = txt;
		txt = "";
		List<string> log = heat.getPlays();
		for (int i = 0; i < log.Count; i++)
		{
			string[] play = log[i].Split(';');
			BSEventMgtHeatParticipant team = getTeam(ISString.ParseInt(play[0], 0));
			txt += (i > 0 ? "; " : "") + (team != null ? team.getName(false, false) : "") + " " + ISLocalization.Localize(play[1]) + (play[2] != "" ? " " + play[2] : "");
		}
		if (m_log != null) m_log.text = txt;
	}

	protected string getScore(BSEventMgtHeatParticipant _team)
	{
		float score = _team != null ? _team.getRun(0).getJudgeScore(0) : -1f;
		return score < 0f ? "0" : score.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	protected void save()
	{
		if (getScoring().getHeat() == null) return;
		getScoring().save(delegate(int _error) { refresh(); });
	}

	public void onBtnStart()
	{
		if (getScoring().getHeat() == null) return;
		__scoring.startHeat();
		refresh();
	}

	public void onBtnEnd()
	{
		if (getScoring().getHeat() == null) return;
		__scoring.stopHeat(delegate(int _error) { refresh(); });
	}

	/// <summary>
	/// Records a play of the sport (its place in the plays shown) for a team, by a player of its
	/// line-up (-1 = none).
	/// </summary>
	public void onBtnPlay(int _team, int _play, int _player = -1)
	{
		BSEventMgtHeatParticipant team = getTeam(_team);
		List<BSPlayConfiguration> plays = getPlays();
		if (team == null || _play < 0 || _play >= plays.Count) return;
		List<BSUserRoster> lineup = BSPlayConfiguration.BuildFinalLineup(team.getRoster(false), team.getLineup(false));
		string player = (_player >= 0 && _player < lineup.Count) ? "#" + lineup[_player].getNumber() : "";
		getScoring().getHeat().getPlays().Add(_team + ";" + plays[_play].getPlayId() + ";" + player);
		save();
	}

	/// <summary>
	/// Removes the last play recorded.
	/// </summary>
	public void onBtnUndo()
	{
		List<string> log = getScoring().getHeat() != null ? getScoring().getHeat().getPlays() : new List<string>();
		if (log.Count == 0) return;
		log.RemoveAt(log.Count - 1);
		save();
	}

	public void onBtnScore(int _team)
	{
		BSEventMgtHeatParticipant team = getTeam(_team);
		if (team == null) return;
		BSAdminAppUI.GetInstance().popupInputScore("headjudge_ballsports_score", System.Math.Max(0f, team.getRun(0).getJudgeScore(0)), delegate(bool _ok, int _judge, float _score)
		{
			if (!_ok) return;
			team.setJudgeScore(0, 0, _score);
			save();
		}, 999);
	}

	public void onBtnLineUp(int _team)
	{
		BSEventMgtHeatParticipant team = getTeam(_team);
		if (team == null) return;
		BSAdminAppUI.GetInstance().popupEditTeamLineUp(team, delegate(bool _ok, Dictionary<string, string> _lineup)
		{
			if (!_ok) return;
			team.setLineup(_lineup);
			save();
		});
	}
}
