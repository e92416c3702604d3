using System.Collections.Generic;

/// <summary>
/// The heats of the selected round. At this step it opens with its title; the heats come with
/// the rounds-and-heats job.
/// </summary>
public class BSEventHeatsController : BSAdminAppScreenPageListCtrl {

	public BSEventHeatsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_heats");
	}

	protected BSEventHeatsView getView() {
		return(__view as BSEventHeatsView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedRoundId();
		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
	}
}
