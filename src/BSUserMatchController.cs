using System.Collections.Generic;

/// <summary>
/// Matches imported names to existing players. Each import item is searched in turn, then the admin
/// picks a match or "new". New ones are created and everything is returned to the previous screen.
/// </summary>
public class BSUserMatchController : BSAdminAppScreenPageListCtrl {

	//------------------------------------------------------//
	// CONSTS												//
	//------------------------------------------------------//
	public const string PARAM_ITEMS = "items";
    public const string PARAM_RET_USERS = "ret_users";
    public const string PARAM_RET_USERS_PARAMS = "ret_users_params";


	//------------------------------------------------------//
	// MEMBERS												//
	//------------------------------------------------------//
	protected List<BSAdminImportItem> __items;
    protected bool __onlyGhosts;
    protected bool __isTeam = false;
    protected string __gender = "";
    protected string __sportId = "";
    protected string __ageClass = "";


    //------------------------------------------------------//
    // GETTERS/SETTERS										//
    //------------------------------------------------------//
    public BSUserMatchController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
        
	}

    protected BSUserMatchView getView() {
        return __view as BSUserMatchView;
    }

    //------------------------------------------------------//
    // IMPLEMENTS BSAppScreenCtrl							//
    //------------------------------------------------------//
    public override string getScreenCode() {
        return "page_user_match";
    }

    /// <summary>
    /// Missing keys fall back to defaults. Note __items stays null when PARAM_ITEMS is absent, and
    /// loadItemAt then fails on __items.Count.
    /// </summary>
    protected void initFromParams(Dictionary<string, object> _params) {
        bool onlyGhosts = _params.ContainsKey("only_ghosts") ? (bool)_params["only_ghosts"] : false;
        bool isTeam = _params.ContainsKey("is_team") ? (bool)_params["is_team"] : false;
        string sport = _params.ContainsKey("sport") ? _params["sport"] as string : "";
        string ageClass = _params.ContainsKey("age_class") ? _params["age_class"] as string : "";
        string gender = _params.ContainsKey("gender") ? _params["gender"] as string : "";
        List<BSAdminImportItem> items = _params.ContainsKey(PARAM_ITEMS) ? _params[PARAM_ITEMS] as List<BSAdminImportItem> : null;

        // Store as local data ;)
        updateParams(items, onlyGhosts, isTeam, sport, ageClass, gender);
    }

    protected void updateHistoryParams() {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEMS, __items);
        getUICtrl().updateCurrentScreenParamsValue("only_ghosts", __onlyGhosts);
        getUICtrl().updateCurrentScreenParamsValue("is_team", __isTeam);
        getUICtrl().updateCurrentScreenParamsValue("sport", __sportId);
        getUICtrl().updateCurrentScreenParamsValue("age_class", __ageClass);
        getUICtrl().updateCurrentScreenParamsValue("gender", __gender);
    }

    protected void updateParams(List<BSAdminImportItem> _items, bool _onlyGhosts, bool _isTeam, string _sport, string _ageClass, string _gender) {
        __items = _items;
        __gender = _gender;
		__onlyGhosts = _onlyGhosts;
        __isTeam = _isTeam;
        __sportId = _sport;
        __ageClass = _ageClass;

        updateHistoryParams();
    }


    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {

        // Update view model (and save in user prefs to persist through crash)
        initFromParams(_params);

        // Init header
		initHeaders();

        // Show view
        getView().open();

        // Analytics: log that the screen has been opened
        getApp().onScreenOpened(getScreenCode(), "");
        
        // Reload content!
        reloadContent(_fromReload);
    }

    protected override void reloadContentRaw(bool _manualReload = false) {
        // reloadDone is called first because the items are loaded one at a time, outside the usual
        // reload cycle.
        reloadDone();

        if( !isViewInit() ) return;

        // Load users one by one to fill in UI
        loadItemAt(0);
    }

    /// <summary>
    /// Searches run one after another, each started from the previous result through the event
    /// queue. That keeps list order and does not flood the search. The index one past the end adds
    /// the save button.
    /// </summary>
    protected void loadItemAt(int _index) {
        // Shows a 1-based count; passing Count+1 at the end hides the status (see
        // BSUserMatchView.setStatus).
        getView().setStatus(_index+1, __items.Count);
        if(_index >= __items.Count) {
            getView().addSeparatorButton("user_match_status_save_lbl", "user_match_status_save_btn", onBtnSave);
        } else {
            string name = __items[_index].getName();
            getApp().user_search(name, (_usersFound) => {
                // Add matched users to the item and create the associated list item
                __items[_index].setOptions(_usersFound);
                getView().addItem(__items[_index]);

                // Next one!
                ISEventProcessor.QueueEvent(loadItemAt, _index + 1);
            }, __onlyGhosts, __isTeam, __sportId);
        }
    }

    /// <summary>
    /// Saving is allowed only once every item has an action chosen; one open item is enough to
    /// block it.
    /// </summary>
    public void onBtnSave() {
        // Check if there are still unconfigured items and ask to correct them
        bool everythingDone = true;
        for(int i = 0; i < __items.Count; i++) {
            if(__items[i].needsToChooseAction()) {
                everythingDone = false;
                break; // Enough
            }
        }

        if( everythingDone ) {
            getUICtrl().popupQuestion("user_match_popup_import_title", "user_match_popup_import_confirm", (_ok) => {
                if( _ok ) {
                    // Create all the items from scratch
                    List<BSAdminImportItem> toCreate = getItemsToCreate();
                    import_createNew(toCreate);
                }
            }, "", false);
        } else {
            getUICtrl().popupInformation("user_match_popup_import_title", "user_match_popup_import_actions_todo");
        }
    }

    /// <summary>
    /// Creates users one at a time in list order. On an error a popup tells it and the chain goes
    /// on without that user, so import_finish still returns the others.
    /// </summary>
    protected void import_createNew(List<BSAdminImportItem> _list, int _index = 0) {
        if( _index >= _list.Count ) {
            import_finish();
        } else {
            // Create new user
            
			BSUser user = new BSUser( getUICtrl().createCurrentUserOrigin(), __onlyGhosts, __isTeam, __sportId, __ageClass, "aa", "", "");
            user.setName( _list[_index].getName());

            if( !__isTeam ) {
				// With a coed import, each person's own gender from the import is used; otherwise
				// the import's gender applies to everyone.
				BSAgeClass.Gender gender = BSAgeClass.StringToGender( __gender == BSAgeClass.Gender.coed.ToString() ? _list[_index].getGender() : __gender);
                user.setGender( gender );
                string birthdate = _list[_index].getBirthdate();
                if( !ISString.IsEmpty(birthdate) ) {
                    user.setBirthdate( birthdate );
                }
            }
                
            // An id is made locally before sending, so the server can reject a clash.
            user.initId();  // To give a chance to get fixed before sending data to BS
            getApp().admin_addUser( user.getValues(), (_error, _user) => {
                if(_error == BSApp.ERROR_NONE) {
                    _list[_index].setUser(_user);
                    import_createNew(_list, _index + 1);
                } else {
                    UnityEngine.Debug.LogError("Error while creating new user!!");
                    getUICtrl().popupInformation("user_add_popup_error_title", "user_add_popup_error_content");
                    import_createNew(_list, _index + 1);
                }
            }
            );
        }
    }

    /// <summary>
    /// Returns every item that has a user, whether matched or newly created. Extra parameters are
    /// keyed by user id; for a repeated id the last item's are kept.
    /// </summary>
    protected void import_finish() {
        List<BSUser> users = new List<BSUser>();
        Dictionary<string, Dictionary<string, object>> parameters = new Dictionary<string, Dictionary<string, object>>();
        for(int i = 0; i < __items.Count; i++) {
            BSUser user = __items[i].getUser();
            if( user != null ) {
                users.Add(user);

                Dictionary<string, object> paramsToAdd = __items[i].getAdditionalParameters();
                if( paramsToAdd.Count > 0 ) {
                    parameters[user.getId()] = paramsToAdd;
                }
            }
        }

        Dictionary<string, object> args = new Dictionary<string, object>();
        args.Add(PARAM_RET_USERS, users);
        args.Add(PARAM_RET_USERS_PARAMS, parameters);
        getUICtrl().gotoPreviousScreen("", args); 
        
    }

    protected List<BSAdminImportItem> getItemsToCreate() {
        List<BSAdminImportItem> list = new List<BSAdminImportItem>();
        for(int i = 0; i < __items.Count; i++) {
            // OPTION_NEW_USER is what the option popup of onItemClickedRaw stores for "create a new
            // user".
            if( __items[i].getMatch() == BSAdminImportItem.OPTION_NEW_USER ) {
                list.Add(__items[i]);
            }
        }
        return list;
    }

    //------------------------------------------------------//
    // IMPLEMENTS BSAppScreenListCtrl						//
    //------------------------------------------------------//
    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
        BSAdminImportItem item = _item as BSAdminImportItem;
        if( item != null ) {
            // Compose options list
            Dictionary<string, string> options = new Dictionary<string, string>();
            // "Create new" is always offered first, whether or not matches exist. The other
            // options are keyed by user id, so a clash with the sentinel or a repeated id would
            // throw.
            options.Add(BSAdminImportItem.OPTION_NEW_USER, ISLocalization.Localize("user_match_popup_options_action_new"));
            List<BSUser> matches = item.getAllOptions();
            if( matches != null ) {
                for(int i = 0; i < matches.Count; i++) {
                    // Create option description using main data from the user: name + gender + birthdate
                    string description = matches[i].getName();
                    string details = BSListItem_adminImportItem.BuildUserDescription(matches[i].getGender().ToString(), matches[i].getBirthdate(), true);
                    if(!ISString.IsEmpty(details)) {
                        description = description + " (" + details + ")";
                    }
                    options.Add( matches[i].getId(), description);
                }
            }
            string currentValue = item.getMatch();

            // Launch dropdown popup
             getUICtrl().popupInputDropDown("user_match_popup_options_title", "user_match_popup_options_lbl_todo", options, currentValue, (_ok, _newValue) => {
                if( _ok ) {
                    item.setMatch( _newValue );
                    getView().refreshItem(item);
                }
            }, false);
        }
    }
}
