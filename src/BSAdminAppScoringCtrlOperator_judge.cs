/*
 * Specializes the scoring operator for the judge widget, where the judge count comes from the
 * widget. Starting a heat asks for confirmation when fewer judges than the maximum are present.
 * Both paths call startHeatRaw with the heat duration and the current judge count.
 */
using UnityEngine.Networking;
using UnityEngine;
using Mirror;

//----------------------------------------------------------------------------------------------------
public class BSAdminAppScoringCtrlOperator_judge : BSAdminAppScoringCtrlOperator
{
	//----------------------------------------------------------------------------------------------------
	public BSAdminAppScoringCtrlOperator_judge(BSAdminAppScoringWidget_judgeOperator _widget, BSAdminApp _app, BSAdminAppUI _uiCtrl)
	: base(_widget, _app, _uiCtrl) {}

	//----------------------------------------------------------------------------------------------------
	protected BSAdminAppScoringWidget_judgeOperator getWidget() { return __widget as BSAdminAppScoringWidget_judgeOperator; }

	//----------------------------------------------------------------------------------------------------
	protected override int getNbJudgesOverride()
	{
		int	nbJudges = 0;
		int	nbJudgesMax = 0;
		// getNbJudges fills both counts by reference, but only the current count is returned here.
		getWidget().getNbJudges(ref nbJudges, ref nbJudgesMax);

		return nbJudges;
	}

	//--------------------------------------------------
	public override void startHeat(int _param = 0)
	{
		// Duration and judge count are read before the popup, so the callback uses these captured
		// values.
		int	duration = __heat.getDuration();

		int	nbJudges = 0;
		int	nbJudgesMax = 0;
		getWidget().getNbJudges(ref nbJudges, ref nbJudgesMax);

		// With 2 of 3 judges the question opens, while 3 of 3 starts at once.
		if (nbJudges < nbJudgesMax)
		{
			string	msg = ISLocalization.LocalizeAndReplace("headjudge_scoring_ask_nbjudges_content", nbJudges.ToString(), "%v").Replace("%r", nbJudgesMax.ToString());

			getUICtrl().popupQuestion("headjudge_scoring_ask_nbjudges_title",
									  msg,
									  delegate(bool _answer)
									  {
										  // A negative answer leaves the heat unstarted.
										  if (_answer)
										  {
											  startHeatRaw(duration, nbJudges);
										  }
									  },
									  "",
									  false);
		}
		else
		{
			startHeatRaw(duration, nbJudges);
		}
	}
}
