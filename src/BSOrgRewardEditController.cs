using System.Collections.Generic;

/// <summary>
/// Form screen that edits one reward of an organization.
/// </summary>
public class BSOrgRewardEditController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ITEM = "object";

	public BSOrgRewardEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_reward_edit"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSOrganizationReward : null;
		// Kept in history so that a return shows the same item.
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, __item);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders();

		getView().showScreen();
		if(__item != null) getView().initForObject(__item, false);

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().org_editReward(__item.getId(), _values, (_error) => {
			if(_error == 0) gotoPreviousScreen();
			else getUICtrl().popupInformation("org_reward_edit_popup_error_title", "org_reward_edit_popup_error_content");
		});
	}
}
