using System.Collections.Generic;

/// <summary>
/// Judge role 3: the priority judge. At this step it opens with its title; priority comes with the judging job.
/// </summary>
public class BSJudgePriorityController : BSAdminAppScreenPageContentCtrl {

	public BSJudgePriorityController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_priority");
	}

	protected BSJudgePriorityView getView() {
		return(__view as BSJudgePriorityView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
