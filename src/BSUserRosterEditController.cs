/*
 * Edits one roster entry. initFromParams takes the sport from the screen params and writes it back
 * to the UI controller's current screen params. getFieldsForObject then builds the number,
 * position and active fields, taking the position choices from the app for that sport. Saving and
 * removing both call the app with the item's id and share onSaved, which goes back to the previous
 * screen on success and stays with an error popup otherwise.
 */
using System.Collections.Generic;

/// <summary>
/// Form screen that edits one entry of a team roster (number, position…) for the team's sport.
/// </summary>
public class BSUserRosterEditController : BSAdminAppScreenItemEditCtrl<BSUserRoster> {
	public const string PARAM_USER_EDIT = "user_edit";
	public const string PARAM_SPORT = "sport";

	protected BSApp.Sport __sport;

	public BSUserRosterEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_USER_EDIT) {}

	public override string getScreenCode() { return "page_user_roster_edit"; }

	protected override void initFromParams(Dictionary<string, object> _params) {
		base.initFromParams(_params);
		if(_params.ContainsKey(PARAM_SPORT)) __sport = (BSApp.Sport)_params[PARAM_SPORT];
		// This runs even when the params had no sport, so the current screen's params always hold
		// the sport this screen uses.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_SPORT, __sport);
	}

	/// <summary>
	/// Number, position among the sport's positions, and whether the player is active.
	/// </summary>
	public override List<BSDataFieldDescriptor> getFieldsForObject(BSObject _object, bool _isNew = false, string _page = "", Dictionary<string, object> _moreData = null) {
		Dictionary<string, string> _positions = new Dictionary<string, string>();
		// The empty key goes first, so "none" leads the list and matches the position dropdown's
		// default of "".
		_positions.Add("", "common_position_none");
		foreach(KeyValuePair<string, string> _pair in getApp().getOptionsForSportPositions(__sport)) _positions.Add(_pair.Key, _pair.Value);
		Dictionary<string, string> _active = new Dictionary<string, string>();
		_active.Add("1", "common_yes");
		_active.Add("0", "common_no");
		List<BSDataFieldDescriptor> _fields = new List<BSDataFieldDescriptor>();
		_fields.Add(BSDataFieldDescriptor.CreateInt("number", "form_field_player_number", "", false, BSUserRoster.NUMBER_NONE, false, -1, 99));
		_fields.Add(BSDataFieldDescriptor.CreateDropdown("position", "form_field_player_position", _positions, false, ""));
		_fields.Add(BSDataFieldDescriptor.CreateDropdown("is_active", "form_field_roster_active", _active, true, "1"));
		return _fields;
	}

	protected override void showItem() {
		base.showItem();
		getView().addButton("user_roster_edit_btn_remove", onBtnRemove);
	}

	/// <summary>
	/// Only the form's fields are sent.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
		// The _values argument is not read; the values come from the view's form at the moment of
		// saving.
		getApp().roster_edit(__item.getId(), getView().getFormValues(), onSaved);
	}

	public void onBtnRemove() {
		// Deletion is sent only when the user confirms; cancelling leaves the entry and the screen
		// as they are.
		getUICtrl().popupQuestion("user_roster_edit_popup_remove_title", "user_roster_edit_popup_remove_content", delegate(bool _ok) {
			if(_ok) getApp().roster_delete(__item.getId(), onSaved);
		});
	}

	protected void onSaved(int _error) {
		// Any code other than ERROR_NONE keeps the screen open, so the user can retry.
		if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
		else getUICtrl().popupInformation("user_roster_edit_popup_error_title", "user_roster_edit_popup_error_content");
	}
}
