using System.Collections.Generic;

/// <summary>
/// Judge role 8: a replay controller. At this step it opens with its title; replays come with the judging job.
/// </summary>
public class BSJudgeReplayOperatorController : BSAdminAppScreenPageContentCtrl {

	public BSJudgeReplayOperatorController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_replay_operator");
	}

	protected BSJudgeReplayOperatorView getView() {
		return(__view as BSJudgeReplayOperatorView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
