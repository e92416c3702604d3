using System.Collections.Generic;

/// <summary>
/// A crew member's page (the judge client and the judging page of each role): it keeps the crew
/// name, role and judge index it was opened with, and shows them with the state of the head
/// judge's session. Opened again with no params (back from a judging page) it keeps the last values.
/// </summary>
public abstract class BSJudgeRoleController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_NAME					= "name";
	public const string PARAM_TYPE					= "type";
	public const string PARAM_JUDGE_INDEX			= "judge_index";

	protected string __name = "";
	protected int __type = 0;
	protected int __judgeIndex = -1;

	public BSJudgeRoleController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	protected BSJudgingPageView getView() {
		return(__view as BSJudgingPageView);
	}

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
		refresh();
	}

	/// <summary>
	/// The crew role as the crew popup names it: "judge #2", "priority", "replay ctrl #1" ...
	/// </summary>
	protected static string GetRoleLabel(int _type, int _index) {
		switch(_type) {
			case 1: return(ISLocalization.Localize("judge_client_type_judge") + " #" + (_index + 1).ToString());
			case 2: return(ISLocalization.Localize("judge_client_type_playbyplay"));
			case 3: return(ISLocalization.Localize("judge_client_type_priority"));
			case 6: return(ISLocalization.Localize("judge_client_type_beach"));
			case 8: return(ISLocalization.Localize("judge_client_type_replay_ctrl") + " #" + _index.ToString());
		}
		return("");
	}

	protected virtual void refresh() {
		List<string> lines = new List<string>();
		lines.Add(__name);
		lines.Add(GetRoleLabel(__type, __judgeIndex));
		bool connected = getApp().getJudgingMgr().isClientConnected();
		lines.Add(ISLocalization.Localize(connected ? "judge_page_waiting_heat" : "judge_page_no_headjudge"));
		getView().showLines(lines);
	}

	/// <summary>
	/// Back to the crew member's waiting page.
	/// </summary>
	public void onBtnClient() {
		getUICtrl().showPage_judgeClientFromJudging();
	}
}
