/*
 * Shows a team's roster as a list page and adds players to it. Opening reads the team id from the
 * screen params, then either adds the users handed back under "user_selected" or "ret_users", one
 * request at a time, or loads the team and its roster straight away. Both paths end in a reload.
 * After each reload the page records the roster's user ids, which it passes to the search-or-add
 * page, and writes the count of active players into the previous screen's params. Clicking a row
 * opens the roster entry edit page for the team's sport.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using ISToolkit;

public class BSRosterListController : BSAdminAppScreenPageListCtrl
{
	/// <summary>
	/// Screen param key for the team id, which is kept in __id.
	/// </summary>
	public const string PARAM_ID_TEAM = "team_id";

    /// <summary>
    /// Key under which afterReload writes the active player count into the previous screen's
    /// params.
    /// </summary>
    public const string PARAM_OVERRIDE_ROSTER_SIZE = "override_roster_size";

	protected const string ACTION_EDIT_INFO = "edit_info";
    protected const string ACTION_EDIT_NUMBER = "edit_number";
    protected const string ACTION_EDIT_POSITION = "edit_position";
    protected const string ACTION_SET_ACTIVE = "set_active";
    protected const string ACTION_SET_INACTIVE = "set_inactive";
    protected const string ACTION_REMOVE = "remove";

    /// <summary>
    /// Keys of the two options in the add popup, returned to its callback as _action.
    /// </summary>
    protected const string ACTION_ADD_SEARCH = "search";
    protected const string ACTION_ADD_IMPORT = "import";

    /// <summary>
    /// Team loaded by reloadContentRaw; null until that succeeds, and read by onBtnAdd,
    /// addUsersToTeam and onItemClickedRaw.
    /// </summary>
    protected BSUser __team;
    protected BSUserRoster __selection;

    /// <summary>
    /// User ids from the last reload, rebuilt in afterReload and handed to the search-or-add page.
    /// </summary>
    protected List<string> __userIds = new List<string>();

    public BSRosterListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    protected BSRosterListView getView()
    {
        return __view as BSRosterListView;
    }

    public override string getScreenCode()
    {
        return "page_roster_list";
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // A missing key gives an empty team id.
        string idTeam = _params.ContainsKey(PARAM_ID_TEAM) ? _params[PARAM_ID_TEAM] as string : "";
        updateParams(idTeam);
    }

    /// <summary>
    /// Besides the team id, sets the three return keys to null in the current screen's params, so
    /// reopening with those stored params takes the plain reload path.
    /// </summary>
    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_TEAM, __id);
        getUICtrl().updateCurrentScreenParamsValue("user_selected", null);
        getUICtrl().updateCurrentScreenParamsValue("ret_users", null);
        getUICtrl().updateCurrentScreenParamsValue("ret_users_params", null);
    }

    protected void updateParams(string _idTeam)
    {
        __id = _idTeam;

        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        // Check back from user add screen
        List<BSUser> users = null;
        Dictionary<string, Dictionary<string, object>> usersParams = null;
        if (_params != null)
        {
            // "user_selected" wins; "ret_users" and its per-user params are read only when no list
            // came under "user_selected".
            if (_params.ContainsKey("user_selected"))
            {
                users = _params["user_selected"] as List<BSUser>;
            }
            if (_params.ContainsKey("ret_users") && users == null)
            {
                users = _params["ret_users"] as List<BSUser>;
                usersParams = _params.ContainsKey("ret_users_params") ? _params["ret_users_params"] as Dictionary<string, Dictionary<string, object>> : null;
            }

            // An empty returned list counts as no return, so the page reloads normally.
            if (users != null && users.Count == 0)
            {
                users = null;
            }
        }

        initFromParams(_params);

        initHeaders("");

        getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, onBtnAdd, "right");
        getView().open();

        __app.onScreenOpened(getScreenCode(), __id);

        // addUsersToTeam ends with reloadContent(true), so both branches reload the list.
        if (users != null)
        {
            addUsersToTeam(users, usersParams);
        } else
        {
            reloadContent(_fromReload);
        }
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // The roster is requested only after the team is found, so __team is set before rows
        // arrive; if the team is not found the reload ends with no roster request.
        getApp().user_getInfo(__id, _manualReload, (_user) => {
            if (_user != null)
            {
                __team = _user;
                getApp().roster_get(__id, reloadContent_back<BSUserRoster>);
            } else
            {
                Debug.LogError("Error while getting the team information: " + __id);
                reloadDone();
            }
        });
    }

    /// <summary>
    /// Only BSUserRoster items count; for example three entries with two active give three ids and
    /// activeNb 2.
    /// </summary>
    protected override void afterReload<T>(List<T> _items)
    {
        __userIds.Clear();
        int activeNb = 0;
        for (int i = 0; i < _items.Count; i++) {
            BSUserRoster roster = _items[i] as BSUserRoster;
            if (roster != null)
            {
                __userIds.Add(roster.getIdUser());
                if (roster.isActive())
                {
                    activeNb++;
                }
            }
        }

        getView().addSeparatorButton("roster_list_add_new_lbl", "roster_list_add_new_btn", onBtnAdd);

        getUICtrl().updatePreviousScreenParamsValue(PARAM_OVERRIDE_ROSTER_SIZE, activeNb);
    }

    protected bool canImport()
    {
        // Import is offered only on Windows, Mac or in the editor.
        return ISUnityUtils.IsWindows() || ISUnityUtils.IsMac() || ISUnityUtils.IsEditor();
    }

    public void onBtnAdd()
    {
        // Both actions need the team, which is null until it has loaded.
        if (__team == null) return;
        // Where import is possible a dropdown chooses between search and import; elsewhere the
        // search page opens directly.
        if (canImport())
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            values.Add(ACTION_ADD_SEARCH, ISLocalization.Localize("roster_list_popup_add_option_search"));
            values.Add(ACTION_ADD_IMPORT, ISLocalization.Localize("roster_list_popup_add_option_import"));

            getUICtrl().popupInputDropDown("roster_list_popup_add_title", "roster_list_popup_add_lbl_action", values, "", (_ok, _action) => {
                if (_ok)
                {
                    if (_action == ACTION_ADD_SEARCH)
                    {
                        getUICtrl().showPage_user_searchOrAddForRoster(__team, __userIds);
                    } else if (_action == ACTION_ADD_IMPORT)
                    {
                        getUICtrl().importParticipants("roster", __team.isGhost(), __team);
                    }
                }
            });
        } else
        {
            getUICtrl().showPage_user_searchOrAddForRoster(__team, __userIds);
        }
    }

    /// <summary>
    /// Adds users one by one: each roster_add callback calls this again with the next index, so
    /// requests run in sequence and a failure is counted, not fatal. For example, with three users
    /// where the second fails, the third is still added, then one error popup shows and the list
    /// reloads.
    /// </summary>
    protected void addUsersToTeam(List<BSUser> _users, Dictionary<string, Dictionary<string, object>> _usersParams, int _index = 0, int _nbErrors = 0)
    {
        if (_index >= _users.Count)
        {
            if (_nbErrors > 0)
            {
                getUICtrl().popupInformation("roster_list_popup_add_title", "roster_list_popup_add_error_add", null, "");
            }
            reloadContent(true);
            return;
        }

        string idUser = _users[_index].getId();

        // The player has no number unless the import gives one.
        BSUserRoster roster = new BSUserRoster(__id, idUser, BSUserRoster.NUMBER_NONE);
        // Per-user import values are keyed by user id; without them the entry keeps NUMBER_NONE
        // and no position.
        if (_usersParams != null && _usersParams.ContainsKey(idUser))
        {
            if (_usersParams[idUser].ContainsKey(BSAdminImportMgr.ColumnField.player_number.ToString()))
            {
                roster.setNumber((int)_usersParams[idUser][BSAdminImportMgr.ColumnField.player_number.ToString()]);
            }
            // Position mapping needs the team's sport, so it is skipped while __team is null, as
            // when users come back before any reload.
            if (__team != null)
            {
                if (_usersParams[idUser].ContainsKey(BSAdminImportMgr.ColumnField.player_position.ToString()))
                {
                    string pos = _usersParams[idUser][BSAdminImportMgr.ColumnField.player_position.ToString()] as string;
                    // Maps the imported position text to a position of the team's sport before
                    // storing it.
                    pos = BSPlayConfiguration.FindPositionInSport(__team.getSport(), pos);
                    roster.setPosition(pos);
                }
            }
        }

        Dictionary<string, string> values = roster.getValues();
        getApp().roster_add(values, (_error) => {
            if (_error != BSApp.ERROR_NONE)
            {
                _nbErrors++;
            }
            addUsersToTeam(_users, _usersParams, _index + 1, _nbErrors);
        });
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        BSUserRoster roster = _item as BSUserRoster;
        if (roster == null)
        {
            return;
        }

        getUICtrl().showPage_userRoster_edit(roster, __team.getSport());
    }
}
