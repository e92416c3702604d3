/*
 * Shows the heats held by the round object the UI controller has selected, with the round's name
 * as the top-bar title and the round id passed to onScreenOpened.
 */
using System.Collections.Generic;

/// <summary>
/// The heats of the selected round, each with its participants in ranking order. A click opens
/// the heat's scores.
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
		getUICtrl().setTopBarTitle(getUICtrl().getSelectedRoundName(), false);

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		// Nothing is fetched here, so the list shows only the heats already drawn on that object;
		// with no selected round, null goes to the list.
		BSEventMgtAction_round _round = getUICtrl().getSelectedRoundObject();
		reloadContent_back<BSEventMgtHeat>(_round != null ? _round.getRoundHeats() : null);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		getUICtrl().showPage_event_heatScores(_item as BSEventMgtHeat);
	}
}
