using System.Collections.Generic;

/// <summary>
/// A crew member's device waiting for the head judge: it keeps the crew name, role and judge
/// index (showPage_judgeClient), looks for the head judge's session, and opens the judging page
/// of its role (showPageJudging).
/// </summary>
public class BSJudgeClientController : BSJudgeRoleController {

	public BSJudgeClientController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_client");
	}

	protected override void refresh() {
		getApp().getJudgingMgr().startClient();
		base.refresh();
	}

	/// <summary>
	/// Changes the crew name and role (crew popup).
	/// </summary>
	public void onBtnCrew() {
		getUICtrl().openEventCrewSelection();
	}

	/// <summary>
	/// Opens the judging page of the role, with the crew values.
	/// </summary>
	public void onBtnJudging() {
		Dictionary<string, object> _params = new Dictionary<string, object>();
		_params.Add(PARAM_NAME, __name);
		_params.Add(PARAM_TYPE, __type);
		_params.Add(PARAM_JUDGE_INDEX, __judgeIndex);
		getUICtrl().showPageJudging(__type, _params);
	}
}
