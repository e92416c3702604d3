using System.Collections.Generic;

/// <summary>
/// Form screen that adds a heat-draw template header to an organization, prefilled from a template
/// to copy when one is given; its rounds are then edited in the heat-draw editor.
/// </summary>
public class BSOrgTplHeatDrawAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ID_ORGANIZATION = "id_organization";
	public const string PARAM_ITEM_COPY = "item_copy";

	protected string __idOrg = "";

	public BSOrgTplHeatDrawAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_tpl_heatdraw_add"; }

	/// <summary>
	/// Without an explicit id, the root organization is used (templates live there).
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		__idOrg = _params.ContainsKey(PARAM_ID_ORGANIZATION) ? _params[PARAM_ID_ORGANIZATION] as string : getApp().getRootIdOrganization();
		__item = _params.ContainsKey(PARAM_ITEM_COPY) ? _params[PARAM_ITEM_COPY] as BSOrganizationTplHeatDraw : null;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM_COPY, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		// A copy gets a new id and belongs to this organization.
		__item = new BSOrganizationTplHeatDraw(__item != null ? __item.exportToJSON() : null);
		Dictionary<string, string> _values = new Dictionary<string, string>();
		_values.Add("id", "");
		_values.Add("id_organization", __idOrg);
		__item.setValues(_values);
		getView().initForObject(__item, true);

		__app.onScreenOpened(getScreenCode(), __idOrg);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_addTplHeatDraw(_values, (_error) => {
			if(_error == 0) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_heatdraw_add_popup_error_title", "org_tpl_heatdraw_add_popup_error_content");
		});
	}
}
