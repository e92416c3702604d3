using System.Collections.Generic;

/// <summary>
/// Hosts the judging session of the selected event for the judges' devices. At this step it opens with its title; the session comes with the judging job.
/// </summary>
public class BSHeadJudgeServerController : BSAdminAppScreenPageContentCtrl {

	public BSHeadJudgeServerController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_headjudge_server");
	}

	protected BSHeadJudgeServerView getView() {
		return(__view as BSHeadJudgeServerView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEvent());
	}
}
