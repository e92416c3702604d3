using System.Collections.Generic;

/// <summary>
/// Form screen that edits the item given under one param (kept in history so that a return shows the
/// same item); showItem fills the form and the subclass saves it (applyChanges).
/// </summary>
public abstract class BSAdminAppScreenItemEditCtrl<T> : BSAdminAppScreenPageFormCtrl where T : BSObject {
	protected string __paramItem;

	public BSAdminAppScreenItemEditCtrl(BSApp _app, BSAppUI _uiCtrl, string _paramItem) : base(_app, _uiCtrl) {
		__paramItem = _paramItem;
	}

	protected virtual void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(__paramItem) ? _params[__paramItem] as T : null;
		getUICtrl().updateCurrentScreenParamsValue(__paramItem, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		if(__item != null) showItem();

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	protected virtual void showItem() {
		getView().initForObject(__item, false);
	}
}
