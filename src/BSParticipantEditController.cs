using System.Collections.Generic;

/// <summary>
/// Form screen that edits one participant of a division (entry information).
/// </summary>
public class BSParticipantEditController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_USER_EDIT = "user_edit";

	public BSParticipantEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_participant_edit"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(PARAM_USER_EDIT) ? _params[PARAM_USER_EDIT] as BSOrganizationEventParticipant : null;
		// Kept in history so that a return shows the same item.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_USER_EDIT, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		if(__item != null) getView().initForObject(__item, false);

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	/// <summary>
	/// Saving the participant needs its app call, which comes with the participants job.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
