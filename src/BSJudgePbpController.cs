using System.Collections.Generic;

/// <summary>
/// Judge role 2: play-by-play entry. At this step it opens with its title; the entry comes with the judging job.
/// </summary>
public class BSJudgePbpController : BSAdminAppScreenPageContentCtrl {

	public BSJudgePbpController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_pbp");
	}

	protected BSJudgePbpView getView() {
		return(__view as BSJudgePbpView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
