using System.Collections.Generic;

/// <summary>
/// Form screen that adds a division template to an organization, prefilled from a template to
/// copy when one is given.
/// </summary>
public class BSOrgTplDivisionAddController : BSOrgTplAddCtrl<BSOrganizationTplDivision> {

	public BSOrgTplDivisionAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_tpl_division_add"; }

	protected override BSOrganizationTplDivision createItem(JSONObject _json) {
		return new BSOrganizationTplDivision(_json);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_addTplDivision(_values, (_error) => {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_division_add_popup_error_title", "org_tpl_division_add_popup_error_content");
		});
	}
}
