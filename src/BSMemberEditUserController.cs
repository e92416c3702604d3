using System.Collections.Generic;

/// <summary>
/// Form screen that edits one membership of a member.
/// </summary>
public class BSMemberEditUserController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_ITEM = "item";

	public BSMemberEditUserController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_member_edit_user"; }

	protected void initFromParams(Dictionary<string, object> _params) {
		__item = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSUserMembership : null;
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
	/// Saving the membership needs its app call, which comes with the members job.
	/// </summary>
	protected override void applyChanges(Dictionary<string, string> _values) {
	}
}
