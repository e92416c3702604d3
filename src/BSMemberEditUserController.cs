using System.Collections.Generic;

/// <summary>
/// Form screen that edits one membership of a member: its type, among the membership's types.
/// </summary>
public class BSMemberEditUserController : BSAdminAppScreenItemEditCtrl<BSUserMembership> {
	public const string PARAM_ITEM = "item";

	public BSMemberEditUserController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl, PARAM_ITEM) {}

	public override string getScreenCode() { return "page_member_edit_user"; }

	/// <summary>
	/// The form shows once the membership's types are loaded: they are the options of the type field.
	/// </summary>
	protected override void showItem() {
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
			if(_error == BSApp.ERROR_NONE) {
				gotoPreviousScreen();
			} else {
				getUICtrl().popupInformation("member_edit_user_popup_error_title", "member_edit_user_popup_error_content");
			}
		});
	}
}
