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

	/// <summary>
	/// Saving an edited reward needs its app call, which comes with the rewards job.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
