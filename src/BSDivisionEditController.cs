using System.Collections.Generic;

/// <summary>
/// Form screen that edits the selected division of the selected event (same form as the add
/// screen).
/// </summary>
public class BSDivisionEditController : BSAdminAppScreenPageFormCtrl {

	public BSDivisionEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_division_edit"; }

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		// showPage_division_edit selects the division before opening.
		__item = getUICtrl().getSelectedEventDivisionObject();
		initHeaders();

		getView().showScreen();
		if(__item != null) getView().initForObject(__item, false);

		__app.onScreenOpened(getScreenCode(), getUICtrl().getSelectedEventDivision());
	}

	/// <summary>
	/// Saving and deleting a division need their app calls, which come with the division job.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
