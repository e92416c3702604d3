using System.Collections.Generic;

/// <summary>
/// Judge role 6: the beach commentator. At this step it opens with its title; the commentator page comes with the judging job.
/// </summary>
public class BSJudgeBeachController : BSAdminAppScreenPageContentCtrl {

	public BSJudgeBeachController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_beach_commentator");
	}

	protected BSJudgeBeachView getView() {
		return(__view as BSJudgeBeachView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), "");
	}
}
