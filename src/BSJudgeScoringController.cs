using System.Collections.Generic;

/// <summary>
/// Judge role 1: a judge scores the runs of the heat the head judge started. At this step it opens with its title; scoring comes with the judging job.
/// </summary>
public class BSJudgeScoringController : BSAdminAppScreenPageContentCtrl {

	public BSJudgeScoringController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_scoring");
	}

	protected BSJudgeScoringView getView() {
		return(__view as BSJudgeScoringView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
