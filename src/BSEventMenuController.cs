/*
 * Drives the admin menu screen for one event. Opening takes the event id from the screen params or
 * from the UI's selected event, shows the view and fetches the event. reloadContent_back then
 * builds the menu entries from the event's status, test/private flags, single-game mode and
 * registration settings. For single-game events it also manages two team slots by seed. Picking a
 * team either goes through another page and comes back through openRaw with a user param, or
 * arrives in a popup callback. __participantToReplace and __seedToSetUser carry the slot across
 * that round trip, and every content reload resets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BSEventMenuController : BSAdminAppScreenPageListCtrl {
    /// <summary>
    /// Screen-param key for the event id. When it is absent, initFromParams falls back to the event
    /// currently selected in the UI controller.
    /// </summary>
    public const string PARAM_ID_EVENT = "id_event";
    /// <summary>
    /// Keys for the settings dropdown built in openSettings, which also uses them to dispatch the
    /// choice. They must stay distinct, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    protected const string MENU_ACTION_PRINT = "print";
    protected const string MENU_ACTION_DELETE = "delete";
    protected const string MENU_ACTION_EVENT_ID = "eventid";
    protected const string MENU_ACTION_EVENT_IFRAME = "eventiframe";
    protected const string MENU_ACTION_EVENT_REG = "eventreg";
    protected const string MENU_ACTION_EVENT_XML = "eventxml";

	//======================================
	// Vars
	//======================================

    protected BSEvent __event = null;
    /// <summary>
    /// Participant currently in the slot being filled. findTeamForSeed sets it and reloadContentRaw
    /// clears it. Null or an empty participant means nothing is removed before the new team is
    /// added.
    /// </summary>
    protected BSOrganizationEventParticipant __participantToReplace;
    /// <summary>
    /// Seed of the slot being filled (1 or 2 for the slots created in reloadContent_back). It is 0
    /// after a reload.
    /// </summary>
    protected int __seedToSetUser = 0;


	//======================================
	// Lifecycle
	//======================================

	public BSEventMenuController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}


    //======================================
    // Getters
    //======================================
    protected new BSEventMenuView getView() {
        // The cast with 'as' yields null if the base view is not a BSEventMenuView, so callers
        // assume the view type matches this controller.
        return __view as BSEventMenuView;
    }
    public override string getScreenCode() {
        // Reported to the app through onScreenOpened together with the event id.
        return "page_event_menu";
    }

    //======================================
    // Events
    //======================================
    protected void initFromParams(Dictionary<string, object> _params) {
        // If the key exists but holds a non-string value, the 'as' cast makes idEvent null rather
        // than falling back to the selected event.
        string idEvent = _params.ContainsKey(PARAM_ID_EVENT) ? _params[PARAM_ID_EVENT] as string : getUICtrl().getSelectedEvent();
        updateParams(idEvent);
    }
    protected void updateHistoryParams() {
        // user_selected and user_created are set to null in the stored params. openRaw's 'as'
        // casts turn a null value into no user, so a later reopen reloads content instead of
        // adding the same team again.
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_EVENT, __id);
        getUICtrl().updateCurrentScreenParamsValue("user_selected", null);
        getUICtrl().updateCurrentScreenParamsValue("user_created", null);
    }
    /// <summary>
    /// __id must be assigned before updateHistoryParams runs, because that method writes __id into
    /// the history params.
    /// </summary>
    protected void updateParams(string _eventId) {
        __id = _eventId;
        getUICtrl().setSelectedEvent(__id);
        updateHistoryParams();
    }

    //======================================
    // Menu
    //======================================
    protected override BSMenuController.Menu getMenuTop() {
        // Single-game events show no top menu. All other events keep the base class choice.
        if (getApp().event_isSingleGame()) return BSMenuController.Menu.None;
        else return base.getMenuTop();
    }

	//======================================
	// Screen
	//======================================
	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
        // Holds a team chosen on another screen and passed back in the params. When it is
        // non-null, the screen adds that team instead of doing a plain reload.
        BSUser user = null;
        if(_params != null) {
            // Check if we come back from user_searchOrAddForEvent
            if(_params.ContainsKey("user_selected")) {
                List<BSUser> users = _params["user_selected"] as List<BSUser>;
                // Only a list of exactly one user is taken. An empty list or a multi-user list is
                // ignored and the screen just reloads.
                if(users != null && users.Count == 1) {
                    user = users[0];
                }
            }

            // Check if we are return from a join event with our own team
            if(user == null) {
                if(_params.ContainsKey("user_created")) {
                    user = _params["user_created"] as BSUser;
                }
            }
        }
        // This sets __id and the selected event before the view opens, so onScreenOpened below
        // reports the right id.
        initFromParams(_params);

        initHeaders("");
        // The settings button calls openSettings, which reads __event. It therefore expects
        // content to have loaded at least once.
        getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.SettingsRight, openSettings, "right");

        // Open
        getView().showScreen();
        __app.onScreenOpened(getScreenCode(), __id);

        // The add path reloads inside its own callback (setUserToTeamRaw), so both branches end in
        // a reload. They use the seed and slot stored before leaving the screen.
        if (user != null) setUserToTeam(user, __seedToSetUser, __participantToReplace);
		else reloadContent(_fromReload);
	}

    //======================================
    // Elements
    //======================================
    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true) {
        // Only participant items react to clicks. Every other item type is ignored.
        if (_item.getObjectType() == "OrganizationEventParticipant") {
            onTeamParticipantClicked(_item as BSOrganizationEventParticipant);
        }
    }
    protected void onTeamParticipantClicked(BSOrganizationEventParticipant _participant) {
        // Once the event is over, team slots can no longer be changed.
        if (__event.getRealStatus() == BSOrganizationEvent.Status.over) return;

        // An empty slot goes straight to choosing a team. A filled slot opens an action dropdown
        // instead.
        if (_participant.isUserEmpty()) findTeamForSeed(_participant.getSeed());
        else {
            Dictionary<string, string> actions = new Dictionary<string, string>();
            bool displayTeamEdit = true;
            // For a light organization, a team owned by a different organization can only be
            // changed or removed, not edited. A team with no organization id keeps the edit
            // actions.
            if (getApp().currentOrganizationIsLight()) {
                string idTeamOrga = _participant.getTeamIdOrganization();
                if (!ISString.IsEmpty(idTeamOrga)) {
                    string idOriOrga = getUICtrl().getSelectedOrganization();
                    if (idTeamOrga != idOriOrga) displayTeamEdit = false;
                }
            }
            if (displayTeamEdit) {
                actions.Add("edit_info", ISLocalization.Localize("participant_list_participant_action_edit_info_team"));
                actions.Add("manage_roster", ISLocalization.Localize("participant_list_participant_action_manage_roster"));
            }
            actions.Add("change", ISLocalization.Localize("participant_list_participant_action_change_team"));
            actions.Add("remove_manual", ISLocalization.Localize("participant_list_participant_action_remove_manual_team"));
        
            // The dropdown returns the chosen key as _action. A false _ok means the user cancelled
            // and nothing happens.
            getUICtrl().popupInputDropDown("participant_list_participant_action_title_team", "participant_list_participant_action_label", actions, "", (_ok, _action) => {
                if (_ok) {
                    if (_action == "edit_info") participant_editInfo(_participant);
                    else if (_action == "manage_roster") getUICtrl().showPage_roster_list(_participant.getIdUser());
                    else if (_action == "change") findTeamForSeed(_participant.getSeed());
                    else if (_action == "remove_manual") {
                        getUICtrl().popupQuestion("participant_edit_ask_delete_title_team", "participant_edit_ask_delete_content_team", (_okRemove) => {
                            // Removal asks for confirmation first. On success the content reloads
                            // as a manual reload, so the slot shows as empty again.
                            if (_okRemove) removeTeam(_participant, () => reloadContent(true));
                        });
                    }
                }
            });
        }

    }


	//......................................
	//--------------------------------------

    protected void participant_editInfo(BSOrganizationEventParticipant _participant) {
        getUICtrl().showPage_participant_edit(_participant);
    }
    protected void removeTeam(BSOrganizationEventParticipant _toRemove, Action _callback) {
        // Deletion is keyed by participant id and division. On error only a popup is shown and
        // _callback is never invoked, so chained steps stop there.
        getApp().admin_deleteEventParticipant(_toRemove.getId(), _toRemove.getIdDivision(), (_error) => {
            if(_error == BSApp.ERROR_NONE) _callback();
            else getUICtrl().popupInformation("participant_edit_popup_error_title", "participant_edit_popup_error_content_delete_team");
        });
    }
    protected void setUserToTeam(BSUser _user, int _seed, BSOrganizationEventParticipant _toReplace) {
        // Start by removing the team
        bool hasToRemove = false;
        // A removal is needed only when the slot holds a user. The add is chained into the
        // removal's success callback, so a failed removal also means no add.
        if (_toReplace != null && !_toReplace.isUserEmpty()) {
            hasToRemove = true;
            removeTeam(_toReplace, () => setUserToTeamRaw(_user, _seed) );
        }

        // If we don't remove anything, start adding user directly
        if (!hasToRemove) setUserToTeamRaw(_user, _seed);
    }
    protected void setUserToTeamRaw(BSUser _user, int _seed) {
        // The participant is built on the event's first division with the chosen seed. For
        // example, seed 2 places the user in the second slot. getValues turns it into the form
        // data sent to the server.
        Dictionary<string, string> data = new BSOrganizationEventParticipant(_user.getId(), __event.getDivisionAt(0).getId(), _user, true, _seed).getValues();
        getApp().admin_addEventParticipant(data, (_error) => {
            // Popup a custom information message if error
            if (_error != BSApp.ERROR_NONE) {
                string contentStr = "participant_add_popup_error_content_team";
                // An already-existing participant gets its own message. Every other error uses the
                // generic team error text.
                if (_error == BSApp.ERROR_EXISTS) { // Participant already exists. We should not be there
                    contentStr = "participant_add_form_error_user_exists_team";
                }
                getUICtrl().popupInformation("participant_add_popup_error_title", contentStr);
            }
            // Content reloads whether or not the add succeeded, so the view always reflects the
            // server state.
            reloadContent(true);
        });
    }
    protected void findTeamForSeed(int _seed) {
        // The slot and seed are stored in fields because the chosen team comes back later, either
        // in the popup callback below or through openRaw after the search page.
        __participantToReplace = getView().getTeamParticipantAtSeed(_seed);
        __seedToSetUser = _seed;

        // For a light organization, seed 1 opens the own-team popup and passes the current team's
        // user id, or "" when the slot is empty. Every other case opens the search page with the
        // ids of teams already shown.
        if (getApp().currentOrganizationIsLight() && _seed == 1) {
            string idParticipant = __participantToReplace == null ? "" : __participantToReplace.getIdUser();
            getUICtrl().openPopupChooseOwnTeam(__event, idParticipant, (BSUser _user) => {
                if (_user != null) {
                    // The fields are read when the callback runs, not captured at call time. A
                    // reload in between would reset them to null and 0.
                    setUserToTeam(_user, __seedToSetUser, __participantToReplace);
                }
            });
        } else {
            getUICtrl().showPage_user_searchOrAddForEvent(false, getView().getTeamIds());
        }
    }


    //======================================
    // Content
    //======================================
    protected override void reloadContentRaw(bool _manualReload = false) {
        // Slot state is cleared before fetching, so a plain reload never carries over a pending
        // replacement.
        __participantToReplace = null;
        __seedToSetUser = 0;
    	getApp().event_getInfo(__id, true, _manualReload, reloadContent_back);
    }
    protected void reloadContent_back(BSEvent _event) {
        // reloadDone runs before the early returns, so the reload state ends even when the view is
        // gone or the event is missing.
        reloadDone();
        // The fetch is asynchronous, and the view may no longer be initialised when the result
        // arrives.
        if (!isViewInit()) return;
        
        if (_event == null) {
            getUICtrl().popupInformation("event_menu_popup_error_title", "event_menu_popup_error_no_event");
            return;
        }
        
        // Stored for the menu handlers, which all read __event rather than the callback argument.
        __event = _event;
        bool isSingleGame = __event.isSingleGame();
        List<BSEventDivision> divs = _event.getDivisions();
        BSOrganizationEvent.Status status = __event.getRealStatus();

        // The first division drives the selected sport and division. With no divisions, the
        // selection is cleared by passing "" and true.
        if (divs.Count > 0) {
            getUICtrl().setSelectedSport(divs[0].getSport());
            getUICtrl().setSelectedDivision(divs[0].getId(), false);
        } else getUICtrl().setSelectedDivision("", true);

        getUICtrl().setTopBarTitle( getApp().getCurrentEventName() );



        //----------------------------------------------
        // Actions
        //----------------------------------------------

        // Edit event
        getView().addMenu("event_menu_btn_edit", BSListItem_menu.MenuIcon.edit, onMenuEventEdit);
        getView().addMenu("event_menu_btn_location", BSListItem_menu.MenuIcon.edit, onMenuEventChangeLocation);

        // Validate / Summary
        bool displaySummaryBtn = true;
        // Private events that are not tests get neither validation nor summary. A pending
        // validation takes priority over the summary entry.
        if (!__event.getIsTest() && __event.getIsPrivate()) displaySummaryBtn = false; // Private event, do not access summary
        if (displaySummaryBtn) {
            if(_event.isPendingValidation()) getView().addMenu("event_menu_btn_validate", BSListItem_menu.MenuIcon.play, onMenuValidateResults);
            else if( _event.isFinishedAndValidated() ) getView().addMenu("event_menu_btn_summary", BSListItem_menu.MenuIcon.podium, onMenuSummary);        
        }

        // Export
        if(status == BSOrganizationEvent.Status.over && BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.ExportResults)) {
            string orgaId = getApp().getRootIdOrganization();
            getView().addMenu("event_menu_btn_export_"+orgaId, BSListItem_menu.MenuIcon.feed, onMenuExportFFS);
        }

        // Rankings
        if(_event.hasOverallRankings()) getView().addMenu("event_menu_btn_overall_rankings", BSListItem_menu.MenuIcon.podium, onMenuOverallRankings);

        // Test events get no lock entry. Otherwise the entry offered is the opposite of the
        // current privacy state.
        if(!__event.getIsTest()){           
            // Lock / Unlock
            if(_event.getIsPrivate()) getView().addMenu("event_menu_btn_unlock", BSListItem_menu.MenuIcon.locked, onMenuUnlock);
            else getView().addMenu("event_menu_btn_lock", BSListItem_menu.MenuIcon.unlocked, onMenuLock);            
        }

        // Status
        if(status != BSOrganizationEvent.Status.over) {
            if(!isSingleGame) {
                if(status == BSOrganizationEvent.Status.live && !__event.isOnHold()) getView().addMenu("event_menu_btn_status_onhold", BSListItem_menu.MenuIcon.pause, onMenuGoOnHold);
                else getView().addMenu("event_menu_btn_status_live", BSListItem_menu.MenuIcon.play, onMenuGoLive);
            }

            // Score
            getView().addMenu("event_menu_btn_scoring", BSListItem_menu.MenuIcon.feed, onMenuScoring);
            // Review scoring
            if (!isSingleGame) getView().addMenu("event_menu_btn_finished_pending", BSListItem_menu.MenuIcon.heats, onMenuReviewFinishedPending);
        }



        //----------------------------------------------
        // Dedicated content depending on event
        //----------------------------------------------
        if (isSingleGame) {
            // Teams
            getView().addSeparator("event_menu_separator_teams");
            // Two placeholder participants with seeds 1 and 2 on the first division. This branch
            // relies on the event having at least one division, and the real participants are
            // filled in later by refreshTeams.
            BSOrganizationEventParticipant team0 = new BSOrganizationEventParticipant("", divs[0].getId(), null, true, 0);
            team0.setSeed(1);
            BSOrganizationEventParticipant team1 = new BSOrganizationEventParticipant("", divs[0].getId(), null, true, 0);
            team1.setSeed(2);
            bool isLight = getApp().currentOrganizationIsLight();
            getView().createTeamParticipants(team0, team1, isLight);
        }

        // The registration section is built only for multi-game, non-test events of organizations
        // using registration. The separator key ends with the status enum's name, discounts need a
        // non-disabled status and an event that isn't over, and orders are always listed.
        if (!isSingleGame && getApp().currentOrganizationUseRegistration() && !__event.getIsTest()) {
            BSDelegationRegistrationRules.RegistrationStatus regStatus = _event.getRegistrationStatus();
            string sepSubtitle = "event_menu_separator_registration_" + regStatus.ToString();
            getView().addSeparator(sepSubtitle);
            if(status != BSOrganizationEvent.Status.over) {
                if(regStatus != BSDelegationRegistrationRules.RegistrationStatus.Disabled) {
                    getView().addMenu("event_menu_btn_reg_discounts", BSListItem_menu.MenuIcon.none, onMenuRegDiscounts);
                }
            }
            getView().addMenu("event_menu_btn_reg_orders", BSListItem_menu.MenuIcon.none, onMenuRegOrders);
        }

        // Participants are fetched after the menu is built, and the loading indicator started here
        // is stopped in refreshTeams.
        if(isSingleGame) {
            // Retrieve info for teams
            startLoading();
            getApp().participant_getListForEvent(__event.getId(), divs[0].getId(), false, true, refreshTeams);
        }
    }
    public void refreshTeams(List<BSOrganizationEventParticipant> _participants) {
        // Stops the loading that reloadContent_back started before requesting participants.
        stopLoading();

        // Each returned participant is handed to the view to fill the matching team slot.
        for (int i = 0; i < _participants.Count; i++) {
            getView().setTeamParticipant(_participants[i]);
        }
    }
    public void onMenuRegDiscounts() {
        getUICtrl().showPage_eventReg_discounts(__id, 0);
    }
    public void onMenuRegOrders() {
        getUICtrl().showPage_eventReg_orders(__id, 0);
    }
    public void onMenuReviewFinishedPending() {
        startLoading();
        getUICtrl().showPage_scoring(true, true);
    }
    public void onMenuScoring() {
        // A single game needs exactly two teams shown in the view before scoring can start.
        if (__event.isSingleGame() && getView().getTeamIds().Count != 2) {
            getUICtrl().popupInformation("event_menu_popup_start_scoring_title", "event_menu_popup_start_scoring_no_teams");
            return;
        }

        getApp().startScoring(__event);
    }
    public void onMenuGoLive() {
        // Both status actions set the status to live and differ only in the sub-status.
        changeEventStatus((int)BSOrganizationEvent.Status.live, (int)BSOrganizationEvent.SubStatus.start);
    }
    public void onMenuGoOnHold() {
        changeEventStatus((int)BSOrganizationEvent.Status.live, (int)BSOrganizationEvent.SubStatus.onhold);
    }
    protected void changeEventStatus(int _status, int _subStatus) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // Enum values are sent as integer strings and status_content is cleared. The callback
        // reloads regardless of the error code.
        data.Add("status", _status.ToString());
        data.Add("status_sub", _subStatus.ToString());
        data.Add("status_content", "");
        getApp().admin_editEvent(__event.getId(), data, (_error) => { reloadContent(true); });
    }
    public void onMenuUnlock() {
        // Making an event public needs a validated organization, then an event picture, then an
        // organizer picture, checked in that order. Any failed check stops the chain.
        if(getApp().currentOrganizationIsValidated()) {
            // Check if event has picture
            getUICtrl().checkImgForEvent(__event.getId(), (_eventOk) => {
                if(_eventOk) {
                    // Check if organizer has picture
                    getUICtrl().checkImgForOrganizer(__event.getOrganizationId(), (_orgOk) => {
                        if(_orgOk) {
                            // Change event status
                            changeEventVisibility(false);
                        }
                    });
                }
            }, BSImg.S3Entity.competition);
        } else {
            getUICtrl().popupInformation("event_menu_popup_error_title", "event_menu_popup_error_org_not_validated");
        }
    }
    public void onMenuLock() {
        changeEventVisibility(true);
    }
    protected void changeEventVisibility(bool _isPrivate) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        // Privacy is sent as "1" for private and "0" for public.
        data.Add("is_private", _isPrivate ? "1" : "0");
        getApp().admin_editEvent(__event.getId(), data, (_error) => { reloadContent(true); });
    }
    public void onMenuExportFFS() {
        getUICtrl().popupQuestion("event_menu_popup_export_title", "event_menu_popup_export_confirmation", (_ok) => {
            if(_ok) {
                getUICtrl().startLoading();
                // Divisions are exported one at a time, starting at index 0. Each success recurses
                // to the next index.
                onMenuExportFFS_divisionAt(0);
            }
        });
    }
    protected void onMenuExportFFS_divisionAt(int _index) {
        // Going past the last division ends the chain with the loading stopped and the success
        // popup.
        if(_index >= __event.getNbDivisions()) {
            getUICtrl().stopLoading();
            getUICtrl().popupInformation("event_menu_popup_export_title", "event_menu_popup_export_success");
            return;
        }
        BSEventDivision divisionBuf = __event.getDivisionAt(_index);
        // In the status text, %v becomes the division name, %i the 1-based index and %t the total.
        // For the second of three divisions, %i is "2" and %t is "3".
        string status = ISLocalization.LocalizeAndReplace("event_menu_popup_export_loading_status", divisionBuf.getDivisionName(), "%v").Replace("%i", (_index+1).ToString()).Replace("%t", __event.getNbDivisions().ToString());
        getUICtrl().setLoadingStatus(status, () => {
            // The export starts only in the callback of setLoadingStatus, after the status text is
            // in place.
            getApp().events_exportDivisionTo3rdParty(divisionBuf.getId(), (_errorExport) => {
                if(_errorExport == BSApp.ERROR_NONE) {
                    onMenuExportFFS_divisionAt(_index + 1);
                } else {
                    Debug.LogError("Error while exporting results for division: "+divisionBuf.getId());
                    Debug.LogError("Error: "+_errorExport);
                    getUICtrl().stopLoading();
                    // On a failed division the user may continue with the next one or stop.
                    // Loading is already stopped, so declining leaves the screen idle.
                    getUICtrl().popupQuestion("event_menu_popup_export_title", "event_menu_popup_export_error", (_continue) => {
                        if(_continue) {
                            getUICtrl().startLoading();
                            onMenuExportFFS_divisionAt(_index + 1);
                        }
                    }, "", false);
                }
            });
        }, false);
    }
    public void onMenuValidateResults() {
        getUICtrl().showPage_event_review(__event.getId());
    }
    public void onMenuSummary() {
        getUICtrl().showPage_event_summary(false, __event.getId());
    }
    public void onMenuOverallRankings() {
        Debug.LogError("Overall rankigns");
        // Only the event's first overall ranking is built.
        getApp().buildOverallRanking(__event.getId(), __event.getOverallRankingAt(0), (_results) => {
            Debug.LogError("We found " + _results.Count + " results");
            for (int i = 0; i < _results.Count; ++i) {
                Debug.LogError("Rank " + _results[i].getRank() + " => " + _results[i].getName() + " / " + _results[i].getTotalScore() + " pts");
            }
        });
    }
    public void onMenuSchedule() {
        getUICtrl().showPage_event_adminSchedule();
    }
    public void onMenuEventEdit() {
        getUICtrl().showPage_event_adminEdit(false);
    }
    public void onMenuAddDivision() {
        getUICtrl().showPage_division_addMulti(__event, null, true);
    }
    public void onMenuEventChangeLocation() {
        getUICtrl().showPage_spot_search((_spot) => {
            if (_spot != null) {
                // Choosing the current spot only shows an information popup. A different spot asks
                // for confirmation, with %v replaced by the old location and %n by the new spot's
                // name.
                if (_spot.getId() != __event.getSpotId()) {
                    string message = ISLocalization.LocalizeAndReplace("event_menu_popup_location_content", __event.getLocationName(), "%v");
                    message = message.Replace("%n", _spot.getName());
                    getUICtrl().popupQuestion("event_menu_popup_location_title", message, (_ok) => {
                        if (_ok) {
                            Dictionary<string, string> data = new Dictionary<string, string>();
                            data.Add("id", __id);
                            data.Add("spot_id", _spot.getId().ToString());
                            getApp().admin_editEvent(__id, data, (_error) => {
                                // A successful change reopens the event admin page with true. On
                                // failure only an error popup is shown.
                                if (_error == BSApp.ERROR_NONE) getUICtrl().showPage_event_admin(true);
                                else getUICtrl().popupInformation("event_edit_popup_error_title", "event_edit_popup_error_content");
                            });
                        }
                    }, "", false);
                } else {
                    string message = ISLocalization.LocalizeAndReplace("event_menu_popup_location_content_same", __event.getLocationName(), "%v");
                    getUICtrl().popupInformation("event_menu_popup_location_title", message);
                }
            } else getUICtrl().showPage_event_admin(false);
        });
    }
    public void openSettings() {
        Dictionary<string, string> actions = new Dictionary<string, string>();
        
        // The two branches differ only in the id label key and in print, which the non-single-game
        // branch offers when the UI can print.
        if(__event.isSingleGame()) {
            actions.Add(MENU_ACTION_EVENT_ID, ISLocalization.LocalizeAndReplace("event_menu_btn_show_id_team", __event.getId(), "%v"));
            actions.Add(MENU_ACTION_EVENT_IFRAME, ISLocalization.Localize("event_menu_btn_iframe"));
            if(__event.isRegistrationActivated()) actions.Add(MENU_ACTION_EVENT_REG, ISLocalization.Localize("event_menu_btn_registration"));
            actions.Add(MENU_ACTION_EVENT_XML, ISLocalization.Localize("event_menu_btn_data"));
        } else {
            if(getUICtrl().canPrint()) actions.Add(MENU_ACTION_PRINT, ISLocalization.Localize("event_menu_btn_print"));
            actions.Add(MENU_ACTION_EVENT_ID, ISLocalization.LocalizeAndReplace("event_menu_btn_show_id", __event.getId(), "%v"));
            actions.Add(MENU_ACTION_EVENT_IFRAME, ISLocalization.Localize("event_menu_btn_iframe"));
            if(__event.isRegistrationActivated()) actions.Add(MENU_ACTION_EVENT_REG, ISLocalization.Localize("event_menu_btn_registration"));
            actions.Add(MENU_ACTION_EVENT_XML, ISLocalization.Localize("event_menu_btn_data"));
        }

        // Delete is offered only while the event is not over.
        if(__event.getRealStatus() != BSOrganizationEvent.Status.over) actions.Add(MENU_ACTION_DELETE, ISLocalization.Localize("event_menu_btn_delete"));

        getUICtrl().popupInputDropDown("event_menu_popup_settings_title", "event_menu_popup_settings_label", actions, "", (_ok, _action) => {
            if(_ok) {
                // Dispatches on the keys added above. A key that was not offered cannot be
                // returned by the dropdown.
                if(_action == MENU_ACTION_PRINT) onMenuPrint();
                else if(_action == MENU_ACTION_EVENT_ID) onMenuEventShowEventId();
                else if(_action == MENU_ACTION_EVENT_IFRAME) onMenuEventShowIFrameURL();
                else if(_action == MENU_ACTION_EVENT_REG) onMenuEventShowRegistrationURL();
                else if(_action == MENU_ACTION_EVENT_XML) onMenuEventShowDataXMLURL();
                else if(_action == MENU_ACTION_DELETE) onMenuEventDelete();
            }
        });
    }
    protected void onMenuPrint() {
        getUICtrl().print_openMenu();
    }
    protected void onMenuEventShowEventId() {
        string content = ISLocalization.LocalizeAndReplace("event_menu_event_id_content", __event.getId(), "%v");
        getUICtrl().popupInformation("event_menu_event_id_title", content);
        // The id is shown in the popup and also copied to the clipboard.
        BSAdminApp.Instance.copyToClipboard(__event.getId());
    }
    protected void onMenuEventShowRegistrationURL() {
        getUICtrl().popupInformation("event_menu_event_registration_title", "event_menu_event_registration_content");
        // Each URL action only tells the user through a popup and copies the URL from
        // BSAdminAppConfig to the clipboard.
        string url = BSAdminAppConfig.GetURL_iFrameRegistration(__event.getId(), true);
        BSAdminApp.Instance.copyToClipboard(url);
    }
    protected void onMenuEventShowIFrameURL() {
        getUICtrl().popupInformation("event_menu_event_iframe_title", "event_menu_event_iframe_content");
        string url = BSAdminAppConfig.GetURL_iFrame(__event.getId());
        BSAdminApp.Instance.copyToClipboard(url);
    }
    protected void onMenuEventShowDataXMLURL() {
        getUICtrl().popupInformation("event_menu_event_data_title", "event_menu_event_data_content");
        string url = BSAdminAppConfig.GetURL_dataXML(__event.getId());
        BSAdminApp.Instance.copyToClipboard(url);
    }
    protected void onMenuEventDelete() {
        getUICtrl().popupQuestion("event_menu_delete_confirm_title", "event_menu_delete_confirm_content", (_ok) => {
            if(_ok) {
                getApp().admin_deleteEvent(__id, (_error) => {
                    if(_error == BSApp.ERROR_NONE) {
                        // On success the event list screen is popped from history if it is
                        // current, then the list is shown with true.
                        getUICtrl().popHistoryIfScreen("page_admin_event_list");
                        getUICtrl().showPage_adminEvents(true);
                    } else if(_error == -3) {
                        getUICtrl().popupInformation("event_menu_popup_error_title", "event_menu_delete_popup_error_content_divisions");
                    } else {
                        getUICtrl().popupInformation("event_menu_popup_error_title", "event_menu_delete_popup_error_content_other");
                    }
                });
            }
        }, "", false);
    }
}
