/*
 * Params give an organisation id and a status filter, defaulting to the selected organisation and
 * the current filter, which starts as active. updateParams makes that organisation the selected
 * one and records both values in history. Opening adds a top-bar Add button that leads to the add
 * screen, then reloads. The app returns the memberships for the id and filter to
 * reloadContent_back, and the processItems override sorts them with BSMembership.CompareTo.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Lists the memberships of an organisation, filtered by status and sorted before display.
/// </summary>
public class BSMembershipListController : BSAdminAppScreenPageListCtrl
{
    /// <summary>
    /// These filter values are sent as-is with the list request.
    /// </summary>
    public const string FILTER_LIVE = "active";
    public const string FILTER_FINISHED = "finished";
    public const string FILTER_TEST = "test";

    public const string PARAM_ID = "org";
    public const string PARAM_FILTER = "filter";

    /// <summary>
    /// Kept between opens, so the filter falls back to the last one used.
    /// </summary>
    protected string __filter = FILTER_LIVE;

    public BSMembershipListController(BSApp _app, BSAppUI _uiCtrl)
        : base(_app, _uiCtrl) { }

    public override string getScreenCode()
    {
        return "page_membership_list";
    }

    protected BSMembershipListView getView()
    {
        return __view as BSMembershipListView;
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        string id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedOrganization();
        string filter = _params.ContainsKey(PARAM_FILTER) ? _params[PARAM_FILTER] as string : __filter;

        updateParams(id, filter);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_FILTER, __filter);
    }

    protected void updateParams(string _idOrg, string _filter)
    {
        __id = _idOrg;
        __filter = _filter;

        // Unlike the member list, this screen also changes the selected organisation.
        getUICtrl().setSelectedOrganization(__id);
        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        getUICtrl().showTopBarMenuItem("page_membership_list", !getApp().getOrganizationHasParent());
        // The Add button opens page_membership_add.
        getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.Add, "page_membership_add", "right");

        getView().open();
        __app.onScreenOpened(getScreenCode());

        reloadContent(false);
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        getApp().registration_membershipGetList(__id, reloadContent_back<BSMembership>, __filter);
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        // A click opens the membership menu for that item's id.
        getUICtrl().showPage_membership_menu(_item.getId());
    }

    protected override List<T> processItems<T>(List<T> _items)
    {
        // Sorts the given list in place and returns it. List.Sort is unstable, so memberships that
        // compare as equal may change order.
        _items.Sort(delegate(T a, T b) {
            // "as" gives null for items that are not BSMembership.
            return (a as BSMembership).CompareTo(b as BSMembership);
        });
        return _items;
    }
}
