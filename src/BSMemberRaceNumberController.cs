using System.Collections.Generic;

/// <summary>
/// Race numbers of the organization's members: a membership is picked in the view's dropdown (the
/// first one by default), its members are searched by name after a typing pause, and a click on a
/// member sets their race number.
/// </summary>
public class BSMemberRaceNumberController : BSAdminAppScreenPageListCtrl {
	public const string PARAM_ID					= "id";
	public const string PARAM_ID_MEMBERSHIP			= "id_membership";
	public const float	SEARCH_DELAY				= 0.5f;

	protected string __idMembership = "";

	public BSMemberRaceNumberController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_member_racenumber");
	}

	protected BSMemberRaceNumberView getView() {
		return(__view as BSMemberRaceNumberView);
	}

	protected void initFromParams(Dictionary<string, object> _params) {
		__id			= _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedOrganization();
		__idMembership	= _params.ContainsKey(PARAM_ID_MEMBERSHIP) ? _params[PARAM_ID_MEMBERSHIP] as string : __idMembership;
		updateHistoryParams();
	}

	protected void updateHistoryParams() {
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
		getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_MEMBERSHIP, __idMembership);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		initFromParams(_params);
		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);

		// The dropdown offers the organization's active memberships.
		getApp().registration_membershipGetList(__id, delegate(List<BSMembership> _memberships) {
			if(!isViewInit()) return;
			if(ISString.IsEmpty(__idMembership) && _memberships.Count > 0) changeMembership(_memberships[0].getId());
			Dictionary<string, string> _options = new Dictionary<string, string>();
			for(int i = 0; i < _memberships.Count; i++) {
				_options.Add(_memberships[i].getId(), _memberships[i].getName());
			}
			getView().setMembership(_options, __idMembership);
		}, BSMembershipListController.FILTER_LIVE);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		string _search = getView().getSearchValue();
		// An empty search shows an empty list.
		if(ISString.IsEmpty(_search)) {
			reloadContent_back<BSMember>(new List<BSMember>());
			return;
		}
		getApp().registration_searchMember(__id, "name", _search, reloadContent_back<BSMember>);
	}

	/// <summary>
	/// Only the members of the picked membership are shown.
	/// </summary>
	protected override List<T> processItems<T>(List<T> _items) {
		return _items.FindAll(delegate(T _item) { return (_item as BSMember).getIdMembership() == __idMembership; });
	}

	protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
		BSMember _member = _item as BSMember;
		if(_member == null) return;
		getUICtrl().popupInputInt("member_racenumber_popup_title", "member_racenumber_popup_field", "", ISString.ParseInt(_member.getRaceNumber(), 0, false), false, delegate(bool _ok, int _number) {
			if(!_ok) return;
			getApp().registration_setRaceNumber(_member.getId(), _number.ToString(), delegate(int _error) {
				if(_error != BSApp.ERROR_NONE) getUICtrl().popupInformation("member_racenumber_popup_error_title", "member_racenumber_popup_error_content");
				reloadContent(true);
			});
		});
	}

	/// <summary>
	/// Seconds of typing pause before the view starts a search.
	/// </summary>
	public float getSearchDelay() {
		return(SEARCH_DELAY);
	}

	public void changeMembership(string _idMembership) {
		__idMembership = _idMembership;
		updateHistoryParams();
		reloadContent(true);
	}

	public void startSearching() {
		reloadContent(true);
	}
}
