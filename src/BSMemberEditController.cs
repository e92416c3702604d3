/*
 * Opens one member's screen from the "member" parameter and titles the top bar with the member's
 * name. It lists the memberships that registration_getUserMemberships returns for that member, and
 * clicking one opens its edit page. The member is written back into the current screen's params,
 * so coming back to this screen reopens the same member.
 */
using System.Collections.Generic;

/// <summary>
/// One member: their name as title and the memberships their user holds in the organization; a
/// membership opens its edit form.
/// </summary>
public class BSMemberEditController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_MEMBER				= "member";

	protected BSMember __member;

	public BSMemberEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_member_edit");
	}

	protected BSMemberEditView getView() {
		return(__view as BSMemberEditView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		// A missing or non-BSMember param leaves __member null and __id empty; reloadContentRaw
		// then passes null to reloadContent_back instead of calling the backend.
		__member = _params.ContainsKey(PARAM_MEMBER) ? _params[PARAM_MEMBER] as BSMember : null;
		__id = (__member != null) ? __member.getId() : "";
		getUICtrl().updateCurrentScreenParamsValue(PARAM_MEMBER, __member);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");
		if(__member != null) getUICtrl().setTopBarTitle(__member.getName(), false, false);

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		if(__member == null) {
			reloadContent_back<BSUserMembership>(null);
			return;
		}
		getApp().registration_getUserMemberships(__member, reloadContent_back<BSUserMembership>);
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSUserMembership _membership = _item as BSUserMembership;
		if(_membership == null) return;
		getUICtrl().showPage_member_editUser(_membership);
	}
}
