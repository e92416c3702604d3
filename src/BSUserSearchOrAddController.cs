/*
 * Drives a list screen for picking users or teams, with a search box and a cart of picked entries.
 * The screen has three states: suggested (recommendations from the server), search (text search
 * results) and review (the cart itself). Each state change goes through `updateParams`, which also
 * writes the whole state into the current screen's history params, so reopening the screen through
 * `openRaw` restores it. Results pass through the base class's reload hooks: picked ids are
 * filtered out and the review list is left unfiltered. Confirming returns the cart, together with
 * the caller's opaque `__dataToReturn`, to the previous screen.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections.Generic;
using UnityEngine.Video;
using UnityEngine.UI;

public class BSUserSearchOrAddController : BSAdminAppScreenPageListCtrl
{
    public const float SEARCH_DELAY = 0.5f;
    public const int SEARCH_MIN_LENGTH = 3;
    public const string PARAM_STATUS = "status";
    public const string PARAM_SEARCH = "search";
    public const string PARAM_CART = "cart";
    public const string PARAM_IS_MULTI = "is_multi";
    public const string PARAM_ONLY_GHOSTS = "only_ghosts";
    public const string PARAM_IS_TEAM = "is_team";
    public const string PARAM_SPORT = "sport";
    public const string PARAM_ORG_ID = "org_id";
    public const string PARAM_GENDER = "gender";
    public const string PARAM_AGE_CLASS = "age_class";
    public const string PARAM_IDS_TOHIDE = "idstohide";
    public const string PARAM_DATA_TO_RETURN = "data_to_return";
    public const string PARAM_USER_SELECTED = "user_selected";
    public const string PARAM_USER_SELECTED_PARAMS = "user_selected_params";

    public const string STATUS_SUGGESTED = "suggested";
    public const string STATUS_SEARCH = "search";
    public const string STATUS_REVIEW = "review";

    /// <summary>
    /// One of the three STATUS_ constants. It selects the data source in `reloadContentRaw` and the
    /// filtering in `processItems`.
    /// </summary>
    protected string __status = STATUS_SUGGESTED;
    protected string __currentSearch = "";
    protected bool __isMulti;
    protected bool __onlyGhosts;
    protected bool __isTeam;
    /// <summary>
    /// Users picked so far. `__idsToHide` grows alongside it so that picked users drop out of later
    /// suggestion and search lists.
    /// </summary>
    protected List<BSUser> __shoppingCart = new List<BSUser>();
    protected Dictionary<string, object> __dataToReturn;
    protected string __orgId = "";
    protected string __gender = "";
    protected string __ageClassId = "";
    protected string __sportId = "";
    protected List<string> __idsToHide = new List<string>();
    /// <summary>
    /// Org used for the latest recommendation request. It starts as `__orgId` and is cleared by
    /// `manageEmptyList` for a single retry without an org.
    /// </summary>
    protected string __recoForOrg = "";

    public BSUserSearchOrAddController(BSApp _app, BSAppUI _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

    protected BSUserSearchOrAddView getView()
    {
        return __view as BSUserSearchOrAddView;
    }

    public override string getScreenCode()
    {
        return "page_user_search_or_add";
    }

	/// <summary>
	/// Every key is optional with a default. Missing or null lists become new empty lists, so the
	/// rest of the class can add to them without null checks.
	/// </summary>
	protected void initFromParams(Dictionary<string, object> _params)
    {
        bool isMulti = _params.ContainsKey(PARAM_IS_MULTI) ? (bool)_params[PARAM_IS_MULTI] : false;
        string status = _params.ContainsKey(PARAM_STATUS) ? (_params[PARAM_STATUS] as string) : STATUS_SUGGESTED;
        string search = _params.ContainsKey(PARAM_SEARCH) ? (_params[PARAM_SEARCH] as string) : "";
        bool onlyGhosts = _params.ContainsKey(PARAM_ONLY_GHOSTS) ? (bool)_params[PARAM_ONLY_GHOSTS] : false;
        bool isTeam = _params.ContainsKey(PARAM_IS_TEAM) ? (bool)_params[PARAM_IS_TEAM] : false;
        string teamSport = _params.ContainsKey(PARAM_SPORT) ? (_params[PARAM_SPORT] as string) : "";
        string orgId = _params.ContainsKey(PARAM_ORG_ID) ? (_params[PARAM_ORG_ID] as string) : "";
        string gender = _params.ContainsKey(PARAM_GENDER) ? (_params[PARAM_GENDER] as string) : "";
        string ageClass = _params.ContainsKey(PARAM_AGE_CLASS) ? (_params[PARAM_AGE_CLASS] as string) : "";
        List<string> idsToHide = _params.ContainsKey(PARAM_IDS_TOHIDE) ? (_params[PARAM_IDS_TOHIDE] as List<string>) : new List<string>();
        if (idsToHide == null)
        {
            idsToHide = new List<string>();
        }
        List<BSUser> cart = _params.ContainsKey(PARAM_CART) ? (_params[PARAM_CART] as List<BSUser>) : new List<BSUser>();
        if (cart == null)
        {
            cart = new List<BSUser>();
        }
        Dictionary<string, object> dataToReturn = _params.ContainsKey(PARAM_DATA_TO_RETURN) ? (_params[PARAM_DATA_TO_RETURN] as Dictionary<string, object>) : null;

        updateParams(status, search, onlyGhosts, isTeam, teamSport, orgId, gender, ageClass, idsToHide, isMulti, cart, dataToReturn);
    }
    
    /// <summary>
    /// Writes all state into the current screen's stored params. Back navigation and reloads then
    /// reopen the screen with the same status, search, filters and cart.
    /// </summary>
    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_MULTI, __isMulti);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_STATUS, __status);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_SEARCH, __currentSearch);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ONLY_GHOSTS, __onlyGhosts);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_TEAM, __isTeam);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_SPORT, __sportId);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ORG_ID, __orgId);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_GENDER, __gender);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_AGE_CLASS, __ageClassId);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IDS_TOHIDE, __idsToHide);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_CART, __shoppingCart);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_DATA_TO_RETURN, __dataToReturn);
    }

    /// <summary>
    /// Changes only status and search text and keeps every other field as it is, while still saving
    /// the full set to history.
    /// </summary>
    protected void updateParams(string _status, string _search)
    {
        updateParams(_status, _search, __onlyGhosts, __isTeam, __sportId, __orgId, __gender, __ageClassId, __idsToHide, __isMulti, __shoppingCart, __dataToReturn);
    }

    protected void updateParams(string _status, string _search, bool _onlyGhosts, bool _isTeam, string _teamSport, string _orgId, string _gender, string _ageClass, List<string> _idsToHide, bool _isMulti, List<BSUser> _cart, Dictionary<string, object> _dataToReturn)
    {
        __isMulti = _isMulti;
        __status = _status;
        __currentSearch = _search;
        __onlyGhosts = _onlyGhosts;
        __isTeam = _isTeam;
        __sportId = _teamSport;
        __orgId = _orgId;
        __gender = _gender;
        __ageClassId = _ageClass;
        __idsToHide = _idsToHide;
        __shoppingCart = _cart;
        __dataToReturn = _dataToReturn;

        updateHistoryParams();
    }

    /// <summary>
    /// Builds state from params first. A user handed back from the create-user page is then put
    /// into the cart and hidden from lists.
    /// </summary>
    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);

        // is there a user to add to the cart ?
        if (_params.ContainsKey("user_created"))
        {
            BSUser createdUser = _params["user_created"] as BSUser;
            if (createdUser != null)
            {
                __shoppingCart.Add(createdUser);
                __idsToHide.Add(createdUser.getId());
                __currentSearch = "";

                updateHistoryParams();

                // In single-pick mode a newly created user is the answer, so the screen returns
                // straight away without opening its view.
                if (!__isMulti)
                {
                    onBtnConfirm();
                    return;
                }
            }
        }

        initHeaders();

        getView().open();
        getView().setSearchValue(__currentSearch);

        __app.onScreenOpened(getScreenCode());

        setStatus(__status, true);
    }

    /// <summary>
    /// A search with no text cannot run, so it falls back to suggestions. For example,
    /// `startSearching("")` ends in the suggested status. Passing false skips the reload and only
    /// updates the header and history.
    /// </summary>
    protected void setStatus(string _status, bool _reload = true)
    {
        if (_status == STATUS_SEARCH && ISString.IsEmpty(__currentSearch))
        {
            _status = STATUS_SUGGESTED;
        }

        updateParams(_status, __currentSearch);

        refreshHeader();

        if (_reload)
        {
            reloadContent();
        }
    }

    protected void refreshHeader()
    {
        getView().setHeaderStatus(__status, getShoppingCartSize(), __isMulti);
    }

    protected int getShoppingCartSize()
    {
        return __shoppingCart.Count;
    }

    /// <summary>
    /// Suggested asks the server for recommendations filtered by org, sport, gender, age class and
    /// the ghost/team flags. Search sends the text. Review feeds the cart straight into the list
    /// without a request.
    /// </summary>
    protected override void reloadContentRaw(bool _manualReload = false)
    {
        if (__status == STATUS_SUGGESTED)
        {
            __recoForOrg = __orgId;

            getApp().event_getParticipantsReco(__recoForOrg, __sportId, __gender, reloadContent_back, __onlyGhosts, __isTeam, __ageClassId);
        }
        else if (__status == STATUS_SEARCH)
        {
            getApp().user_search(__currentSearch, reloadContent_back, __onlyGhosts, __isTeam, __sportId);
        }
        else
        {
            reloadContent_back(__shoppingCart);
        }
    }

    protected override void beforeReload<T>(List<T> _items)
    {
        getView().emptyList();
    }

    /// <summary>
    /// Suggestions are sorted by name. Every list except review drops items that are not `BSUser`
    /// or whose id is in `__idsToHide`.
    /// </summary>
    protected override List<T> processItems<T>(List<T> _items)
    {
        if (__status == STATUS_SUGGESTED)
        {
            _items.Sort(
                delegate (T a, T b) { return (a as BSUser).getName().CompareTo((b as BSUser).getName()); }
            );
        }

        // we don't need to hide anything for the cart
        if (__status == STATUS_REVIEW)
        {
            return _items;
        }

        // else we hide what is currently in the cart
        List<T> returnedList = new List<T>();
        for(int i=0; i<_items.Count; i++)
        {
            BSUser user = _items[i] as BSUser;
            if(user != null && !__idsToHide.Contains(user.getId()))
            {
                returnedList.Add(_items[i]);
            }
        }
        return returnedList;
    }

    /// <summary>
    /// Search results always end with a button for creating a new user. An empty suggestion list
    /// gets a message separator instead.
    /// </summary>
    protected override void afterReload<T>(List<T> _items)
    {
        if (__status == STATUS_SEARCH)
        {
            getView().addSeparatorButton("user_search_add_new_label", "user_search_add_new_btn", onCreateNew, true, true, null, true, "list_separator_button");
        }
        else if(__status == STATUS_SUGGESTED && _items.Count == 0)
        {
            getView().addSeparator("user_search_suggested_empty", true, true, "list_separator_txt");
        }
    }

    public void onCreateNew()
    {
        // Opens the add-user page with the current filters and search text as a starting point.
        // That page is expected to reopen this screen with `user_created`.
        getUICtrl().showPage_user_add(__onlyGhosts, __isTeam, __sportId, __ageClassId, __currentSearch);
    }

    public void startSearching(string _search)
    {
        updateParams(STATUS_SEARCH, _search);
        setStatus(STATUS_SEARCH);
    }

    /// <summary>
    /// Non-user items are ignored. The `_team` suffix switches the popup texts to their team
    /// variants.
    /// </summary>
    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        BSUser user = _item as BSUser;
        if (user == null)
        {
            return;
        }

        string txtPostfix = (__isTeam) ? "_team" : "";

        // we are currently reviewing, just ask to remove
        if(__status == STATUS_REVIEW)
        {
            getUICtrl().popupQuestion("participant_search_ask_remove_title" + txtPostfix, "participant_search_ask_remove_content" + txtPostfix
                                      , delegate (bool _ok) {
                                          if (_ok)
                                          {
                                              __shoppingCart.Remove(user);
                                              __idsToHide.Remove(user.getId());
                                              // Refreshes the header's cart count and the history
                                              // without reloading. The row is taken out of the
                                              // view directly.
                                              setStatus(__status, false);
                                              getView().removeItem(user);
                                          }
                                      });
            
        }
        // else, add to the cart
        else
        {
            // In multi mode a click adds at once and hides the row. In single mode the user is
            // confirmed with a question and the screen returns right after.
            if (__isMulti)
            {
                __shoppingCart.Add(user);
                __idsToHide.Add(user.getId());
                setStatus(__status, false);
                getView().removeItem(user);
            }
            else
            {
                getUICtrl().popupQuestion("participant_search_ask_add_title" + txtPostfix, "participant_search_ask_add_content" + txtPostfix
                                          , delegate (bool _ok) {
                                              if (_ok)
                                              {
                                                  __shoppingCart.Add(user);
                                                  onBtnConfirm();
                                              }
                                          });
            }
        }
    }



    /// <summary>
    /// Returning true tells the base class that the empty result has been handled because a new
    /// request has been sent. When the suggestions for an org come back empty, one more request is
    /// made with no org. If that one is empty too, `__recoForOrg` is empty and the base class shows
    /// its default empty state.
    /// </summary>
    protected override bool manageEmptyList()
    {
        // go back to empty if there's no match
        if(__status == STATUS_SUGGESTED)
        {
            if(ISString.IsEmpty(__recoForOrg))
            {
                // return false to let generic do its job
                return false;
            }

            // if the list is empty, there's no more suggestion, re-ask the server with no org
            __recoForOrg = "";
            getApp().event_getParticipantsReco(__recoForOrg, __sportId, __gender, reloadContent_back, __onlyGhosts, __isTeam, __ageClassId);
            // we call a back even to manage the list
            return true;
        }

        return false;
    }


    public void onBtnCart()
    {
        setStatus(STATUS_REVIEW);
    }

    /// <summary>
    /// The previous screen receives the cart list and the caller's data dictionary, which may be
    /// null, under the two selected-user keys.
    /// </summary>
    public void onBtnConfirm()
    {
        // set the parameter to return
        Dictionary<string, object> winParams = new Dictionary<string, object>();
        winParams.Add(PARAM_USER_SELECTED, __shoppingCart);
        winParams.Add(PARAM_USER_SELECTED_PARAMS, __dataToReturn);

        // go back
        getUICtrl().gotoPreviousScreen("", winParams);
    }

    /// <summary>
    /// Leaves the review state by re-running the current search. With empty text this lands on
    /// suggestions.
    /// </summary>
    public void onBtnBack()
    {
        startSearching(__currentSearch);
    }
}
