using System.Collections.Generic;

/// <summary>
/// Form screen that edits the header of one heat-draw template; its rounds are edited in the heat-draw editor in template mode.
/// </summary>
public class BSOrgTplHeatDrawEditController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_TEMPLATE = "template";

	public BSOrgTplHeatDrawEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_tpl_heatdraw_edit"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(PARAM_TEMPLATE) ? _params[PARAM_TEMPLATE] as BSOrganizationTplHeatDraw : null;
		// Kept in history so that a return shows the same item.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TEMPLATE, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		if(__item != null) getView().initForObject(__item, false);

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_editTplHeatDraw(__item.getId(), _values, (_error) => {
			if(_error == 0) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_heatdraw_edit_popup_error_title", "org_tpl_heatdraw_edit_popup_error_content");
		});
	}
}
