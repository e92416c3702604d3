using System.Collections.Generic;

/// <summary>
/// Form screen that edits the header of one heat-draw template; its rounds are edited in the heat-draw editor in template mode.
/// </summary>
public class BSOrgTplHeatDrawEditController : BSAdminAppScreenItemEditCtrl<BSOrganizationTplHeatDraw> {
	public const string PARAM_TEMPLATE = "template";

	public BSOrgTplHeatDrawEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_TEMPLATE) {}

	public override string getScreenCode() { return "page_org_tpl_heatdraw_edit"; }

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_editTplHeatDraw(__item.getId(), _values, (_error) => {
			if(_error == BSApp.ERROR_NONE) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_heatdraw_edit_popup_error_title", "org_tpl_heatdraw_edit_popup_error_content");
		});
	}
}
