using System.Collections.Generic;

/// <summary>
/// Form screen that adds a heat-draw template header to an organization, prefilled from a template
/// to copy when one is given; its rounds are then edited in the heat-draw editor.
/// </summary>
public class BSOrgTplHeatDrawAddController : BSOrgTplAddCtrl<BSOrganizationTplHeatDraw> {

	public BSOrgTplHeatDrawAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_tpl_heatdraw_add"; }

	protected override BSOrganizationTplHeatDraw createItem(JSONObject _json) {
		return new BSOrganizationTplHeatDraw(_json);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_addTplHeatDraw(_values, (_error) => {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_heatdraw_add_popup_error_title", "org_tpl_heatdraw_add_popup_error_content");
		});
	}
}
