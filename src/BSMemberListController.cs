/*
 * Runs the paged, filterable member list of one organisation. On open, initFromParams reads the
 * organisation id, the membership-type filter and the page from the screen params, falling back to
 * the selected organisation, "all" and 0. updateParams stores them and writes them back into the
 * current history entry. reloadContentRaw then asks the app for one page of PAGE_SIZE members. The
 * response callback takes the filter and page from the result, fills the filter dropdown with
 * per-type counts, updates the page indicator and passes the members to the base list. Paging and
 * filter events from the view also go through updateParams before they reload.
 */
using System.Collections.Generic;

public class BSMemberListController : BSAdminAppScreenPageListCtrl
{
    /// <summary>
    /// Zero-based page index. The view displays it as __page + 1.
    /// </summary>
    protected int __page;
    protected string __filterType = "all";

    protected const int PAGE_SIZE = 50;

    public const string PARAM_ID_ORG = "id_org";
    public const string PARAM_FILTER_TYPE = "filter_type";
    public const string PARAM_PAGE = "page";

    public BSMemberListController(BSApp _app, BSAppUI _uiCtrl)
        : base(_app, _uiCtrl) { }

    public override string getScreenCode()
    {
        return "page_member_list";
    }

    protected BSMemberListView getView()
    {
        return __view as BSMemberListView;
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        string idOrg = _params.ContainsKey(PARAM_ID_ORG) ? _params[PARAM_ID_ORG] as string : getUICtrl().getSelectedOrganization();
        string filterType = _params.ContainsKey(PARAM_FILTER_TYPE) ? _params[PARAM_FILTER_TYPE] as string : "all";
        // The page param must hold a boxed int, or this cast throws.
        int page = _params.ContainsKey(PARAM_PAGE) ? (int)_params[PARAM_PAGE] : 0;

        updateParams(idOrg, filterType, page);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORG, __id);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_FILTER_TYPE, __filterType);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
    }

    /// <summary>
    /// Sets the current state, then copies it to history so that going back to this screen restores
    /// the same organisation, filter and page.
    /// </summary>
    protected void updateParams(string _id, string _idType, int _page)
    {
        __id = _id;
        __filterType = _idType;
        __page = _page;

        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        // The membership list menu item is shown only when the organisation has no parent.
        getUICtrl().showTopBarMenuItem("page_membership_list", !getApp().getOrganizationHasParent());

        if (canExport())
        {
            getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, "popup_member_list_menu", "right");
        }

        getView().open();
        // Shows a placeholder until data arrives. Page 0 of 0 displays "1 / 0", and both page
        // buttons are hidden because 0 > 0 and 0 < -1 are false.
        getView().setPageStatus(0, 0);

        __app.onScreenOpened(getScreenCode());

        reloadContent();
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // Requests a single page: __page selects which block of PAGE_SIZE members is returned.
        getApp().registration_getMembers(__id, reloadContentRaw_afterSummary, __filterType, __page, PAGE_SIZE);
    }

    public void reloadContentRaw_afterSummary(BSOrganizationMembers _members)
    {
        // The filter and page in the response replace the requested ones, so history holds what
        // the result reports.
        updateParams(__id, _members.getIdMembershipType(), _members.getPage());

        List<BSOrganizationMembershipTypeOverview> memberships = _members.getMemberships();
        Dictionary<string, string> membershipOptions = new Dictionary<string, string>();
        for (int i = 0; i < memberships.Count; ++i)
        {
            string optionName = memberships[i].getName();
            // The "all" entry gets a localized label instead of its own name.
            if(memberships[i].getId() == "all")
            {
                optionName = ISLocalization.Localize("member_list_membership_type_all", "");
            }

            // For example, a type named Gold with a count of 12 becomes "Gold (12)".
            optionName += " (" + memberships[i].getCount() + ")";
            // Dictionary.Add throws if two memberships share an id.
            membershipOptions.Add(memberships[i].getId(), optionName);
        }
        // setFilterType suppresses the dropdown's change event, so refilling it does not call
        // onListTypeChanged and start another reload.
        getView().setFilterType(membershipOptions, __filterType);
        getView().setPageStatus(__page, _members.getPageNb());

        List<BSMember> members = _members.getMembers();
        reloadContent_back<BSMember>(members);

        // Each load scrolls the list back to the top.
        getView().setScrollPosition(0.0f);
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        // Clicked items that are not BSMember are ignored.
        BSMember itemMember = _item as BSMember;
        if (itemMember != null)
        {
            getUICtrl().showPage_member_edit(itemMember);
        }
    }

    // events --------------------------------------------------
    public void onBtnPageNext()
    {
        // No upper bound is checked here. The view hides the next button on the last page.
        gotoPage(__page + 1);
    }

    public void onBtnPagePrevious()
    {
        gotoPage(__page - 1);
    }

    protected void gotoPage(int _page)
    {
        // Clamps to the first page. For example, previous on page 0 asks for -1 and loads page 0.
        if(_page < 0)
        {
            _page = 0;
        }

        updateParams(__id, __filterType, _page);

        reloadContent(true);
    }

    public void onListTypeChanged(string _idType)
    {
        // A new filter always restarts at the first page.
        updateParams(__id, _idType, 0);

        reloadContent(true);
    }
    // export -----------------------------
    protected bool canExport()
    {
        // Export is offered only on Windows, on Mac or in the editor.
        return ISUnityUtils.IsWindows() || ISUnityUtils.IsMac() || ISUnityUtils.IsEditor();
    }

    public void onBtnMenu()
    {
        openExportMenu();
    }

    protected void openExportMenu()
    {
        // Exports members of the current organisation, limited by the current filter.
        getApp().exportData("member_list_popup_export_title", "member", __id, __filterType);
    }
}
