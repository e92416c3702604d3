using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Head-judge widget of a judged heat: it knows how many judges are connected and how many the
/// heat expects. No judge device can connect in this build, so none is connected.
/// </summary>
public class BSAdminAppScoringWidget_judgeOperator : MonoBehaviour
{
	public Text m_nbJudges;

	protected int __nbJudgesConnected = 0;

	/// <summary>
	/// Connected judges and the maximum the heat expects (BSAdminAppConfig.NB_JUDGES_MAX).
	/// </summary>
	public void getNbJudges(ref int _nbJudges, ref int _nbJudgesMax)
	{
		_nbJudges = __nbJudgesConnected;
		_nbJudgesMax = BSAdminAppConfig.NB_JUDGES_MAX;
		if (m_nbJudges != null) m_nbJudges.text = _nbJudges.ToString() + " / " + _nbJudgesMax.ToString();
	}
}
