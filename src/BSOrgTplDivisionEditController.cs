/*
 * Edits one division template passed in the "template" param and sends the form values for the
 * template's id. Success returns to the previous screen; any other result shows an error popup and
 * leaves the form open.
 */
using System.Collections.Generic;

/// <summary>
/// Form screen that edits one division template.
/// </summary>
public class BSOrgTplDivisionEditController : BSAdminAppScreenItemEditCtrl<BSOrganizationTplDivision> {
	public const string PARAM_TEMPLATE = "template";

	public BSOrgTplDivisionEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_TEMPLATE) {}

	public override string getScreenCode() { return "page_org_tpl_division_edit"; }

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_editTplDivision(__item.getId(), _values, (_error) => {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_division_edit_popup_error_title", "org_tpl_division_edit_popup_error_content");
		});
	}
}
