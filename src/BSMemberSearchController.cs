/*
 * Runs the member search screen. A search text and a type (name, email or code) are kept in
 * fields, and updateParams mirrors them into the view and the history params. Opening restores
 * both from params or keeps the current values, then reloads. reloadContentRaw queries the app for
 * the selected organisation only when the text is non-empty; otherwise it passes an empty list.
 * The view calls startSearching after its debounce and minimum-length check, which stores the new
 * values and reloads.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSMemberSearchController : BSAdminAppScreenPageListCtrl
{
    /// <summary>
    /// Delay in seconds that the view passes to Invoke before searching.
    /// </summary>
    public const float SEARCH_DELAY = .5f;
    public const string PARAM_SEARCH_VALUE = "search_value";
    public const string PARAM_SEARCH_TYPE = "search_type";
    public const string SEARCH_TYPE_NAME = "name";
    public const string SEARCH_TYPE_EMAIL = "email";
    public const string SEARCH_TYPE_CODE = "code";

    /// <summary>
    /// Starts empty, so a first open without params shows no results.
    /// </summary>
    protected string __searchValue = "";
    protected string __searchType = "";

    public BSMemberSearchController(BSApp _app, BSAppUI _uiCtrl)
        : base(_app, _uiCtrl) { }

    protected BSMemberSearchView getView()
    {
        return __view as BSMemberSearchView;
    }

    public override string getScreenCode()
    {
        return "page_member_search";
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // Falls back to the current fields, so reopening without params keeps the last search.
        string searchValue = _params.ContainsKey(PARAM_SEARCH_VALUE) ? _params[PARAM_SEARCH_VALUE] as string : __searchValue;
        string searchType = _params.ContainsKey(PARAM_SEARCH_TYPE) ? _params[PARAM_SEARCH_TYPE] as string : __searchType;

        updateParams(searchValue, searchType);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_SEARCH_VALUE, __searchValue);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_SEARCH_TYPE, __searchType);
    }

    protected void updateParams(string _value, string _type)
    {
        __searchValue = _value;
        __searchType = _type;

        // setSearchValue disables the view's input handler while it writes, so this does not start
        // another search.
        getView().setSearchValue(getSearchTypeOptions(), __searchType, __searchValue);

        updateHistoryParams();
    }

    /// <summary>
    /// Builds a new dictionary on each call, with the keys in the order name, email, code.
    /// </summary>
    protected Dictionary<string, string> getSearchTypeOptions()
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        options.Add(SEARCH_TYPE_NAME, ISLocalization.Localize("member_search_search_type_name", ""));
        options.Add(SEARCH_TYPE_EMAIL, ISLocalization.Localize("member_search_search_type_email", ""));
        options.Add(SEARCH_TYPE_CODE, ISLocalization.Localize("member_search_search_type_code", ""));
        return options;
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        getUICtrl().showTopBarMenuItem("page_membership_list", !getApp().getOrganizationHasParent());

        getView().showScreen();

        __app.onScreenOpened(getScreenCode(), __id);

        reloadContent(_fromReload);
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        if (!string.IsNullOrEmpty(__searchValue))
        {
            // Searches the selected organisation rather than __id.
            getApp().registration_searchMember(getUICtrl().getSelectedOrganization(), __searchType, __searchValue, reloadContent_back<BSMember>);
        }
        else
        {
            // An empty list clears the rows when there is no search text.
            reloadContent_back<BSUser>(new List<BSUser>());
        }
    }

    public virtual float getSearchDelay()
    {
        return SEARCH_DELAY;
    }

    public virtual int getSearchMinLength()
    {
        // The view checks this before searching: "ab" is ignored, "abc" searches.
        return 3;
    }

    public virtual void startSearching(string _type, string _search)
    {
        // The arguments are passed to updateParams in the reverse order of this method's own
        // parameters.
        updateParams(_search, _type);
        reloadContent();
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        // A non-member item is passed on as null.
        getUICtrl().showPage_member_edit(_item as BSMember);
    }
}
