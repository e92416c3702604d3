using System.Collections.Generic;

/// <summary>
/// Form screen that adds a template to an organization, prefilled from a template to copy when one
/// is given; the subclass makes the template (createItem) and adds it (applyChanges).
/// </summary>
public abstract class BSOrgTplAddCtrl<T> : BSAdminAppScreenPageFormCtrl where T : BSObject {
	public const string PARAM_ID_ORGANIZATION = "id_organization";
	public const string PARAM_ITEM_COPY = "item_copy";

	protected string __idOrg = "";

	public BSOrgTplAddCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	/// <summary>
	/// A template read from _json (null: a blank one).
	/// </summary>
	protected abstract T createItem(JSONObject _json);

	/// <summary>
	/// Without an explicit id, the root organization is used (templates live there).
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params) {
		__idOrg = _params.ContainsKey(PARAM_ID_ORGANIZATION) ? _params[PARAM_ID_ORGANIZATION] as string : getApp().getRootIdOrganization();
		__item = _params.ContainsKey(PARAM_ITEM_COPY) ? _params[PARAM_ITEM_COPY] as T : null;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM_COPY, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		// A copy gets a new id and belongs to this organization.
		__item = createItem(__item != null ? __item.exportToJSON() : null);
		Dictionary<string, string> _values = new Dictionary<string, string>();
		_values.Add("id", "");
		_values.Add("id_organization", __idOrg);
		__item.setValues(_values);
		getView().initForObject(__item, true);

		__app.onScreenOpened(getScreenCode(), __idOrg);
	}
}
