using System.Collections.Generic;

/// <summary>
/// Form screen that edits one entry of a team roster (number, position…) for the team's sport.
/// </summary>
public class BSUserRosterEditController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_USER_EDIT = "user_edit";
	public const string PARAM_SPORT = "sport";

	protected BSApp.Sport __sport;

	public BSUserRosterEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_user_roster_edit"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(PARAM_USER_EDIT) ? _params[PARAM_USER_EDIT] as BSUserRoster : null;
		if(_params.ContainsKey(PARAM_SPORT)) __sport = (BSApp.Sport)_params[PARAM_SPORT];
		// Kept in history so that a return shows the same entry.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_USER_EDIT, __item);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_SPORT, __sport);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		if(__item != null) getView().initForObject(__item, false);

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	/// <summary>
	/// Saving an edited roster entry needs its app call, which comes with the roster job.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
