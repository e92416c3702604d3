using System.Collections.Generic;

/// <summary>
/// Form screen that adds a division template to an organization, prefilled from a template to
/// copy when one is given.
/// </summary>
public class BSOrgTplDivisionAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ID_ORGANIZATION = "id_organization";
	public const string PARAM_ITEM_COPY = "item_copy";

	protected string __idOrg = "";

	public BSOrgTplDivisionAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_tpl_division_add"; }

	/// <summary>
	/// Without an explicit id, the root organization is used (templates live there).
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		__idOrg = _params.ContainsKey(PARAM_ID_ORGANIZATION) ? _params[PARAM_ID_ORGANIZATION] as string : getApp().getRootIdOrganization();
		__item = _params.ContainsKey(PARAM_ITEM_COPY) ? _params[PARAM_ITEM_COPY] as BSOrganizationTplDivision : null;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM_COPY, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		// A copy gets a new id and belongs to this organization.
		__item = new BSOrganizationTplDivision(__item != null ? __item.exportToJSON() : null);
		Dictionary<string, string> _values = new Dictionary<string, string>();
		_values.Add("id", "");
		_values.Add("id_organization", __idOrg);
		__item.setValues(_values);
		getView().initForObject(__item, true);

		__app.onScreenOpened(getScreenCode(), __idOrg);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_addTplDivision(_values, (_error) => {
			if(_error == 0) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_tpl_division_add_popup_error_title", "org_tpl_division_add_popup_error_content");
		});
	}
}
