using System.Collections.Generic;

/// <summary>
/// Form screen that adds a stop (an event division) to a tour division. At this step it opens
/// with its title; the stop form and saving come with the tours job.
/// </summary>
public class BSTourDivisionStopAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_TOUR_DIVISION = "tour_division";

	protected BSTourDivision __tourDivision;

	public BSTourDivisionStopAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_tour_division_stop_add"; }

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__tourDivision = _params.ContainsKey(PARAM_TOUR_DIVISION) ? _params[PARAM_TOUR_DIVISION] as BSTourDivision : null;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TOUR_DIVISION, __tourDivision);
		initHeaders();

		getView().showScreen();

		__app.onScreenOpened(getScreenCode(), (__tourDivision != null) ? __tourDivision.getId() : "");
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
