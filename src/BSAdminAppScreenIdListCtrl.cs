using System.Collections.Generic;

/// <summary>
/// List screen about one object (organization, tour, membership, event …): its id comes from the id
/// param, else getDefaultId(), and is kept in history (initFromParams); initAdditionalTopBarActions
/// adds the screen's top-bar buttons.
/// </summary>
public abstract class BSAdminAppScreenIdListCtrl : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";

	public BSAdminAppScreenIdListCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	/// <summary>
	/// The id used when the params give none.
	/// </summary>
	protected virtual string getDefaultId() {
		return("");
	}

	protected virtual void initFromParams(Dictionary<string, object> _params) {
		__id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getDefaultId();
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");
		initAdditionalTopBarActions();

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}
}
