using System.Collections.Generic;

/// <summary>
/// Scores of one heat of the selected round, given by its index in the round. At this step it
/// opens with its title; the scores and their correction come with the heats job.
/// </summary>
public class BSEventHeatScoresController : BSAdminAppScreenPageContentCtrl {
	public const string PARAM_HEAT_INDEX			= "heat_index";

	protected int __heatIndex = 0;

	public BSEventHeatScoresController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_heat_scores");
	}

	protected BSEventHeatScoresView getView() {
		return(__view as BSEventHeatScoresView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__heatIndex = _params.ContainsKey(PARAM_HEAT_INDEX) ? (int)_params[PARAM_HEAT_INDEX] : 0;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_HEAT_INDEX, __heatIndex);
		initHeaders("");
		getView().showScreen();
		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedRoundId());
	}
}
