/*
 * Edits one participant's entry: getFieldsForObject builds a bib text field and a list dropdown,
 * and applyChanges sends the form values under the participant's id. On success it returns to the
 * previous screen; any other error code shows an error popup and leaves the form open.
 */
using System.Collections.Generic;

/// <summary>
/// Form screen that edits one participant of a division (entry information).
/// </summary>
public class BSParticipantEditController : BSAdminAppScreenItemEditCtrl<BSOrganizationEventParticipant> {
	public const string PARAM_USER_EDIT = "user_edit";

	public BSParticipantEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_USER_EDIT) {}

	public override string getScreenCode() { return "page_participant_edit"; }

	/// <summary>
	/// The entry information: bib number and list (main or waiting list).
	/// </summary>
	public override List<BSDataFieldDescriptor> getFieldsForObject(BSObject _object, bool _isNew = false, string _page = "", Dictionary<string, object> _moreData = null) {
		// The dropdown keys are the enum names ("main", "waitinglist"), which
		// BSOrganizationEventParticipant.setValues parses back with ParseEnum. Each key maps to a
		// text key such as "participant_edit_label_main".
		Dictionary<string, string> _labels = new Dictionary<string, string>();
		foreach(BSOrganizationEventParticipant.Label _label in System.Enum.GetValues(typeof(BSOrganizationEventParticipant.Label))) {
			_labels.Add(_label.ToString(), "participant_edit_label_" + _label);
		}
		List<BSDataFieldDescriptor> _fields = new List<BSDataFieldDescriptor>();
		_fields.Add(BSDataFieldDescriptor.CreateText("bib", "form_field_bib", "", BSFormField.Type.StandardText, UnityEngine.UI.InputField.ContentType.Alphanumeric, false, ""));
		// The dropdown defaults to "main", matching the entrant's default label.
		_fields.Add(BSDataFieldDescriptor.CreateDropdown("label", "form_field_participant_label", _labels, true, BSOrganizationEventParticipant.Label.main.ToString()));
		return _fields;
	}

	/// <summary>
	/// Only the form's fields are sent.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().admin_editEventParticipant(__item.getId(), getView().getFormValues(), delegate(int _error) {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("participant_edit_popup_error_title", "participant_edit_popup_error_content");
		});
	}
}
