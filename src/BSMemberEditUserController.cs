using System.Collections.Generic;

/// <summary>
/// Form screen that edits one membership of a member: its type, among the membership's types.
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

		__app.onScreenOpened(getScreenCode(), (__item != null) ? __item.getId() : "");
		if(__item == null) return;
		getApp().registration_getMembership((__item as BSUserMembership).getIdMembership(), delegate(BSMembership _membership, List<BSMembershipType> _types) {
			if(!isViewInit()) return;
			Dictionary<string, string> _options = new Dictionary<string, string>();
			for(int i = 0; i < _types.Count; i++) _options.Add(_types[i].getId(), _types[i].getName());
			Dictionary<string, object> _moreData = new Dictionary<string, object>();
			_moreData.Add("options", _options);
			getView().initForObject(__item, false, _moreData);
		});
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		getApp().registration_editUserMembership(__item.getId(), _values, delegate(int _error) {
			if(_error == 0) {
				gotoPreviousScreen();
			} else {
				getUICtrl().popupInformation("member_edit_user_popup_error_title", "member_edit_user_popup_error_content");
			}
		});
	}
}
