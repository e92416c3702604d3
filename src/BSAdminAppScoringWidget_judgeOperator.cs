using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Head-judge widget of a judged heat: it shows the heat its operator scores (status, each rider's
/// runs with the judges' scores, total and rank, interferences, deductions, workout final) and
/// knows how many judges are connected and how many the heat expects. No judge device can
/// connect in this build, so none is connected.
/// </summary>
public class BSAdminAppScoringWidget_judgeOperator : MonoBehaviour
{
	public Text m_nbJudges;

	protected int __nbJudgesConnected = 0;
	protected BSAdminAppScoringCtrlOperator __operator;
	protected List<Text> __rows = new List<Text>();

	/// <summary>
	/// Connected judges and the maximum the heat expects (BSAdminAppConfig.NB_JUDGES_MAX).
	/// </summary>
	public void getNbJudges(ref int _nbJudges, ref int _nbJudgesMax)
	{
		_nbJudges = __nbJudgesConnected;
		_nbJudgesMax = BSAdminAppConfig.NB_JUDGES_MAX;
		if (m_nbJudges != null) m_nbJudges.text = ISLocalization.Localize("headjudge_scoring_judges") + " " + _nbJudges.ToString() + " / " + _nbJudgesMax.ToString();
	}

	public void setOperator(BSAdminAppScoringCtrlOperator _operator)
	{
		__operator = _operator;
		if (m_nbJudges == null) m_nbJudges = getRow(0);
	}

	void Update()
	{
		if (__operator == null) return;
		BSEventMgtHeat heat = __operator.getHeat();
		heat.computeRanking();
		getRow(1).text = heat.getName() + " – " + heat.getDuration() + " min – " + ISLocalization.Localize("common_heat_status_" + heat.getStatus().ToString());
		int n = 0, max = 0;
		getNbJudges(ref n, ref max);
		List<BSEventMgtHeatParticipant> riders = heat.getParticipants();
		for (int i = 0; i < riders.Count; i++)
		{
			getRow(i + 2).text = i.ToString() + ": " + BuildRiderLine(heat, riders[i]);
		}
		for (int i = riders.Count + 2; i < __rows.Count; i++) __rows[i].text = "";
	}

	/// <summary>
	/// "#1 Anna Lopez (red) – run 1: 7 [6 8], run 2: 5 – interference 1 – deduction -2 – total 5"
	/// </summary>
	public static string BuildRiderLine(BSEventMgtHeat _heat, BSEventMgtHeatParticipant _rider)
	{
		string line = "#" + _rider.getRank() + " " + _rider.getName(false, false);
		if (!_rider.isJudgingEmpty()) line += " (" + _rider.getJudging().getJerseyColor() + ")";
		List<BSEventMgtHeatRun> runs = _rider.getRuns();
		for (int r = 0; r < runs.Count; r++)
		{
			string judges = "";
			for (int j = 0; j < BSAdminAppConfig.NB_JUDGES_MAX; j++) judges += " " + ScoreText(runs[r].getJudgeScore(j));
			while (judges.EndsWith(" -")) judges = judges.Substring(0, judges.Length - 2);
			line += (r == 0 ? " – " : ", ") + ISLocalization.Localize("popup_input_score_run") + " " + (runs[r].getIndex() + 1).ToString() + ": " + ScoreText(runs[r].getScore()) + " [" + judges.Trim() + "]";
			if (runs[r].getTricks().Count > 0) line += " " + string.Join("+", runs[r].getTricks().ToArray());
		}
		int nbInterferences = _heat.getNbInterferences(_rider.getUserId());
		if (nbInterferences > 0) line += " – " + ISLocalization.Localize("headjudge_scoring_interference") + " " + nbInterferences;
		for (int d = 0; d < _rider.getDeductions().Count; d++) line += " – " + _rider.getDeductions()[d].Replace(";", " -");
		if (_rider.getWorkoutFinal() != "") line += " – " + _rider.getWorkoutFinal();
		return line + " – " + ISLocalization.Localize("headjudge_scoring_total") + " " + ScoreText(_rider.getTotal());
	}

	protected static string ScoreText(float _score)
	{
		return _score < 0f ? "-" : _score.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
	}

	protected Text getRow(int _index)
	{
		while (__rows.Count <= _index)
		{
			GameObject go = new GameObject("row");
			go.transform.SetParent(transform, false);
			__rows.Add(go.AddComponent<Text>());
		}
		return __rows[_index];
	}
}
