using System.Collections.Generic;

/// <summary>
/// Schedule of the selected event. At this step it opens with its title; days, areas and printing come with the event job.
/// </summary>
public class BSEventScheduleController : BSAdminAppScreenPageContentCtrl {

	public BSEventScheduleController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_schedule");
	}

	protected BSEventScheduleView getView() {
		return(__view as BSEventScheduleView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEvent());
	}
}
