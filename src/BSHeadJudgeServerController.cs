using System.Collections.Generic;

/// <summary>
/// Hosts the judging session of the selected event for the crew devices: its address and the crew
/// connected, out of the judges expected (BSAdminAppConfig.NB_JUDGES_MAX). It leads to the
/// head-judge scoring, or to the crew page of this device.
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

		BSJudgingNetworkMgr mgr = getApp().getJudgingMgr();
		mgr.startServer();
		List<string> lines = new List<string>();
		lines.Add(ISLocalization.Localize("headjudge_server_address") + " " + mgr.getAddress());
		lines.Add(ISLocalization.Localize("headjudge_server_nb_judges") + " " + mgr.getConnectedCrew().Count.ToString() + " / " + BSAdminAppConfig.NB_JUDGES_MAX.ToString());
		lines.AddRange(mgr.getConnectedCrew());
		if(mgr.getConnectedCrew().Count == 0) lines.Add(ISLocalization.Localize("headjudge_server_no_crew"));
		getView().showLines(lines);
	}

	public void onBtnScoring() {
		getUICtrl().showPage_scoring(false, true);
	}

	public void onBtnCrew() {
		getUICtrl().openEventCrewSelection();
	}
}
