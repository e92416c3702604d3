using System.Collections.Generic;

/// <summary>
/// A crew member's device waiting for the head judge: it keeps the crew name, role and judge
/// index (showPage_judgeClient) so that the judging page of that role can open. At this step it
/// opens with its title; joining the head judge comes with the judging job.
/// </summary>
public class BSJudgeClientController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_NAME					= "name";
	public const string PARAM_TYPE					= "type";
	public const string PARAM_JUDGE_INDEX			= "judge_index";

	protected string __name = "";
	protected int __type = 0;
	protected int __judgeIndex = -1;

	public BSJudgeClientController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_client");
	}

	protected BSJudgeClientView getView() {
		return(__view as BSJudgeClientView);
	}

	/// <summary>
	/// Back from a judging page the screen opens with no params and keeps the last crew values.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		if(_params.ContainsKey(PARAM_NAME)) __name = _params[PARAM_NAME] as string;
		if(_params.ContainsKey(PARAM_TYPE)) __type = (int)_params[PARAM_TYPE];
		if(_params.ContainsKey(PARAM_JUDGE_INDEX)) __judgeIndex = (int)_params[PARAM_JUDGE_INDEX];
		getUICtrl().updateCurrentScreenParamsValue(PARAM_NAME, __name);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TYPE, __type);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_JUDGE_INDEX, __judgeIndex);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
