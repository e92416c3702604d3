/*
 * Drives the participant list screen for the selected event division: it loads the participants
 * and the heat-draw data, shows them grouped under the seeding rounds with a waiting list at the
 * end, and lets the admin move, swap, undo and save seeds. A reload fetches the list and then the
 * heat data, takes a snapshot of the loaded seeds in __originalSeeding and renumbers them. Every
 * later edit works on the sorted __participants and ends in refreshList, which sorts again,
 * rechecks errors and renumbers. Saving sends only the seeds that differ from the snapshot, and
 * __hasChanged drives the undo button and the save prompt on close. Per-participant actions and
 * the top menu (import, export, reseed from a tour ranking) run through dropdown and question
 * popups, and then server calls with callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class BSParticipantListController : BSAdminAppScreenEventPageController
{
    /// <summary>
    /// Keys for the top-bar menu dropdown; onBtnMenu maps the chosen key back to its action.
    /// </summary>
    protected const string MENU_ACTION_IMPORT = "import";
    protected const string MENU_ACTION_EXPORT = "export";
    protected const string MENU_ACTION_SEED_FROM_TOUR = "seed_tour";

    /// <summary>
    /// Keys for the per-participant action dropdown that onBtnParticipantEdit builds and then
    /// matches in its callback.
    /// </summary>
    public const string PARTICIPANT_ACTION_EDIT_INFO = "edit_info";
    public const string PARTICIPANT_ACTION_MANAGE_ROSTER = "manage_roster";
    public const string PARTICIPANT_ACTION_REMOVE_FROM_MANUAL = "remove_manual";
    public const string PARTICIPANT_ACTION_REMOVE_FROM_REG = "remove_reg";
    public const string PARTICIPANT_ACTION_CHANGE_DIVISION = "change_division";
    public const string PARTICIPANT_ACTION_REG_CONFIRM = "reg_confirm";
    public const string PARTICIPANT_ACTION_REG_CANCEL = "reg_cancel";
    public const string PARTICIPANT_ACTION_CHANGE = "change";

    /// <summary>
    /// Participants of the division; after refreshList they are sorted by seed, so seedMove can
    /// turn a seed into a list index.
    /// </summary>
    protected List<BSOrganizationEventParticipant> __participants;
    /// <summary>
    /// Heat-draw data for the division, which gives the seeding rider capacity and the seeding
    /// rounds; it is set only once a reload completes.
    /// </summary>
    protected BSHeatDrawData __heatDraw;
    protected BSOrganizationEventParticipant __selectedParticipant;
    /// <summary>
    /// Set by fixSeeds: the list index of the first waiting-list participant, with 0 also meaning
    /// none was found.
    /// </summary>
    protected int __indexFirstWaitingList;
    /// <summary>
    /// Seed given to that first waiting-list participant by fixSeeds, which is the seeding rider
    /// capacity plus one.
    /// </summary>
    protected int __seedFirstWaitingList;
    /// <summary>
    /// Number of waiting-list participants found by the last fixSeeds.
    /// </summary>
    protected int __nbWaitingList;
    /// <summary>
    /// True while the seeds differ from the snapshot in ways the user has not saved; it drives the
    /// undo button and the prompt in canClose.
    /// </summary>
    protected bool __hasChanged;
    /// <summary>
    /// Seed given to participants added when the screen returns from the search or import page;
    /// addParticipant or openImport computes it just before leaving.
    /// </summary>
    protected int __maxSeed;

    /// <summary>
    /// Seeds as loaded from the server, keyed by participant; used by undo and by saveSeedingRaw to
    /// find what changed.
    /// </summary>
    protected Dictionary<BSOrganizationEventParticipant, int> __originalSeeding = new Dictionary<BSOrganizationEventParticipant, int>();

    public BSParticipantListController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {

    }

    protected BSParticipantListView getView()
    {
        return __view as BSParticipantListView;
    }

    public override string getScreenCode()
    {
        return "page_participant_list";
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        // The screen id is the division, which every load, save and division lookup below uses.
        __id = getUICtrl().getSelectedEventDivision();
        __hasChanged = false;

        initHeaders("");

        getUICtrl().initTopBarActionBtn(BSTopBarController.BtnAction.SettingsRight, "popup_participant_list_menu", "right");
        getUICtrl().showTopBarTitleBtn(onTopBarChangeDivision);

        getView().open();

        setSelectedParticipant(null);
        __app.onScreenOpened(getScreenCode(), __id);

        List<BSUser> usersToCreate = null;
        Dictionary<string, Dictionary<string, object>> retUsersParams = null;
        bool createExistingUsers = false;
        if (_params != null)
        {
            // user_selected wins; ret_users is read only when user_selected is absent, and it also
            // brings per-user params and sets createExistingUsers.
            if (_params.ContainsKey("user_selected"))
            {
                usersToCreate = _params["user_selected"] as List<BSUser>;
            }

            if (_params.ContainsKey("ret_users") && usersToCreate == null)
            {
                usersToCreate = _params["ret_users"] as List<BSUser>;
                retUsersParams = _params.ContainsKey("ret_users_params") ? _params["ret_users_params"] as Dictionary<string, Dictionary<string, object>> : null;
                createExistingUsers = true;
            }
        }

        // Clearing these params stops a later reload of this screen from creating the same users
        // again.
        getUICtrl().updateCurrentScreenParamsValue("user_selected", null);
        getUICtrl().updateCurrentScreenParamsValue("ret_users", null);
        getUICtrl().updateCurrentScreenParamsValue("ret_users_params", null);

        // Check if we need to create participants
        if (usersToCreate != null)
        {
            // __maxSeed was set before leaving for the search or import page, so the new
            // participants start after the highest seed. The list is loaded whatever count came
            // back; a mismatch is only logged.
            getApp().admin_addEventParticipants(usersToCreate, (_nbCreated) =>
            {
                if (_nbCreated == usersToCreate.Count)
                {
                    Debug.Log("We created " + _nbCreated + " new participants!");
                }
                else
                {
                    Debug.LogError("Error while creating participants: " + _nbCreated + " / " + usersToCreate.Count);
                }

                checkIfEmptyThenLoad(_fromReload);
            }, __maxSeed, createExistingUsers, retUsersParams);
        }
        else
        {
            checkIfEmptyThenLoad(_fromReload);
        }
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // Results arrive in reloadContent_back.
        getApp().participant_getListForEvent(getUICtrl().getSelectedEvent(), __id, false, _manualReload, reloadContent_back<BSOrganizationEventParticipant>);
    }

    protected override void reloadContent_back<T>(List<T> _items)
    {
        // If the view is no longer set up when the data returns, only the loading state is closed.
        if(!isViewInit())
        {
            reloadDone();
            return;
        }

        List<T> newItems = processItems(_items);
        __participants = newItems as List<BSOrganizationEventParticipant>;

        // The snapshot, the status line and the list all need __heatDraw, so they run in this
        // callback after the heat data arrives.
        getApp().heatMgr_getDataForEvent(getUICtrl().getSelectedEventDivision(), (_heatDrawData) =>
        {
            reloadDone();

            __heatDraw = _heatDrawData;

            saveOriginalSeeding();
            // Shows the participant count against the seeding rider capacity.
            getView().setStatus(newItems.Count, __heatDraw.getSeedingNbRiders());
            refreshList();
        });
    }

    /// <summary>
    /// Takes the snapshot before fixSeeds renumbers, so undo and save compare against the server's
    /// values. If the renumbering changed any seed, the screen starts as changed so the corrected
    /// seeds can be saved.
    /// </summary>
    protected void saveOriginalSeeding()
    {
        // The list is sorted first so that fixSeeds numbers it in seed order.
        __participants.Sort((a, b) =>
        {
            return a.SeedCompareTo(b, false);
        });

        __originalSeeding.Clear();
        for (int i = 0; i < __participants.Count; i++)
        {
            __originalSeeding.Add(__participants[i], __participants[i].getSeed());
        }

        int nbFixes = fixSeeds();
        setHasChanged(nbFixes > 0);
    }

    protected void setHasChanged(bool _hasChanged)
    {
        __hasChanged = _hasChanged;
        getView().setCanUndo(_hasChanged);
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        setSelectedParticipant(_item as BSOrganizationEventParticipant);
    }

    /// <summary>
    /// Null clears the selection and hides the seed and edit tools.
    /// </summary>
    protected void setSelectedParticipant(BSOrganizationEventParticipant _item)
    {
        __selectedParticipant = _item;
        getView().setSelected(__selectedParticipant, true);

        getView().showParticipantTools(__selectedParticipant != null);
    }

    /// <summary>
    /// Renumbers in the current list order. Regular participants get 1, 2, 3 and so on, and
    /// waiting-list ones continue from the seeding capacity plus one. Returns how many setSeed
    /// calls returned true. Example: capacity 16 and a sorted list of three regular then two
    /// waiting gives seeds 1, 2, 3, 17, 18, with first waiting index 3, its seed 17 and a count of
    /// 2.
    /// </summary>
    protected int fixSeeds()
    {
        __nbWaitingList = 0;
        __indexFirstWaitingList = 0;
        __seedFirstWaitingList = 0;
        
        int currentSeeding = 1;
        int currentWaitingSeeding = __heatDraw.getSeedingNbRiders() + 1;
        bool seedChanged = false;
        int nbFixes = 0;
        for (int i = 0; i < __participants.Count; i++)
        {
            if (__participants[i].getLabel() == BSOrganizationEventParticipant.Label.waitinglist)
            {
                // Index 0 serves as "not found yet", so these two are taken from the first
                // waiting-list entry met.
                if (__indexFirstWaitingList == 0)
                {
                    __indexFirstWaitingList = i;
                    __seedFirstWaitingList = currentWaitingSeeding;
                }

                __nbWaitingList++;
                seedChanged = __participants[i].setSeed(currentWaitingSeeding++);
            }
            else
            {
                seedChanged = __participants[i].setSeed(currentSeeding++);
            }

            if(seedChanged)
            {
                nbFixes++;
            }
        }
        return nbFixes;
    }

    /// <summary>
    /// Gives each participant one error key. Later checks override earlier ones, so a bib error
    /// beats not_verified, which beats not_claimed, and "ok" stays only when no check fails.
    /// </summary>
    protected void initParticipantErrors()
    {
        // Check if bib numbers must be verified
        bool isBibMandatory = false;
        // If the division is not found, bibs are not checked.
        BSEventDivision division = getApp().getDivision(__id); 
        if(division != null)
        {
            isBibMandatory = division.bibNumberRequired();
        }

        List<string> bibs = new List<string>();
        for (int i = 0; i < __participants.Count; i++)
        {
            string error = "ok";

            if(!__participants[i].isClaimed())
            {
                error = "not_claimed";
            }

            if(__participants[i].mustVerify())
            {
                error = "not_verified";
            }

            if(isBibMandatory)
            {
                string bib = __participants[i].get3rdPartyId();
                if(ISString.IsEmpty(bib))
                {
                    error = "bib_empty";
                }
                else if(bibs.Contains(bib))
                {
                    error = "bib_duplicate";

                    // Earlier participants are set here because the outer loop has already passed
                    // them.
                    for(int j = 0; j < i; j++)
                    {
                        if(__participants[j].get3rdPartyId() == bib)
                        {
                            __participants[j].setError(error);
                        }
                    }
                }
                else
                {
                    bibs.Add(bib);
                }
            }

            __participants[i].setError(error);
        }
    }

    /// <summary>
    /// Rebuilds the whole list from __participants. It adds a header for each seeding round with
    /// the participants that fit it, then a waiting-list section, and restores the scroll and the
    /// selection.
    /// </summary>
    protected void refreshList()
    {
        getView().emptyList();

        // Sort by seeding
        __participants.Sort((a, b) =>
        {
            return a.SeedCompareTo(b, false);
        });

        // Errors and renumbering run after the sort, so moves and swaps end up with unbroken seeds
        // before display.
        initParticipantErrors();
        fixSeeds();


        List<BSEventMgtAthleteSource> realSeedingRounds = new List<BSEventMgtAthleteSource>();
        // Without a seeding action there are no round headers, and every participant falls into
        // the waiting-list section.
        BSEventMgtAction_seeding seeding = __heatDraw.findSeedingAction();
        if(seeding != null)
        {
            realSeedingRounds = seeding.getDestinations();
        }

        int indexCurrentSeeding = 0;

        List<BSOrganizationEventParticipant> waitinglistParticipants = new List<BSOrganizationEventParticipant>();
        // Each round takes the next block of the sorted list, sized by its player count, and
        // waiting-list participants inside a block are held back for the waiting section. Example:
        // two rounds of 4 and 10 participants put indices 0 to 3 under the first round, 4 to 7
        // under the second, and 8 and 9 in the waiting list.
        for(int i = 0; i < realSeedingRounds.Count; i++)
        {
            getView().addRound(realSeedingRounds[i].getDestinationActionObject() as BSEventMgtAction_round);

            int nbCurrentMaxParticipants = realSeedingRounds[i].getNbPlayers(true);
            for (int j = 0; j < nbCurrentMaxParticipants; j++)
            {
                // Guards against rounds with more places than there are participants.
                if(indexCurrentSeeding + j < __participants.Count)
                {
                    if (__participants[indexCurrentSeeding + j].getLabel() == BSOrganizationEventParticipant.Label.waitinglist)
                    {
                        waitinglistParticipants.Add(__participants[indexCurrentSeeding + j]);
                    }
                    else
                    {
                        getView().addParticipant(__participants[indexCurrentSeeding + j]);
                    }
                }
            }
            indexCurrentSeeding += nbCurrentMaxParticipants;
        }

        // Waiting list
        for(int i = indexCurrentSeeding; i < __participants.Count; i++)
        {
            // Everyone past the total round capacity goes to the waiting list, whatever their
            // label.
            waitinglistParticipants.Add(__participants[i]);
        }

        // The separator is added even when the waiting list is empty.
        getView().addSeparator("participant_list_round_waiting_list", true, true, "list_separator_label");
        for(int i = 0; i < waitinglistParticipants.Count; i++)
        {
            getView().addParticipant(waitinglistParticipants[i]);
        }

        restoreScrollPosition();

        // emptyList cleared the items, so the selection is marked again on the new rows.
        getView().setSelected(__selectedParticipant, true);
    }

    /// <summary>
    /// Sets __maxSeed to the highest seed plus one (1 for an empty list) and opens the user search
    /// page with the user ids already in the division. openRaw uses __maxSeed when that page
    /// returns with selected users.
    /// </summary>
    public void addParticipant()
    {
        List<string> ids = new List<string>();

        __maxSeed = 0;
        for (int i = 0; i < __participants.Count; i++)
        {
            if (__participants[i].getSeed() > __maxSeed)
            {
                __maxSeed = __participants[i].getSeed();
            }
            ids.Add(__participants[i].getIdUser());
        }
        __maxSeed++;

        getUICtrl().showPage_user_searchOrAddForEvent(true, ids);
    }

    /// <summary>
    /// Moves the selected participant by _delta seeds within its own group and shifts the ones it
    /// passes by one step the other way. It relies on fixSeeds having left the seeds unbroken and
    /// in list order.
    /// </summary>
    public void seedMove(int _delta)
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        int currentSeed = __selectedParticipant.getSeed();
        // Waiting-list participants go up to the last waiting seed, and regular ones up to the
        // number of regular participants; the lower bound is 1 in both cases.
        int maxSeed = __selectedParticipant.isWaitingList() ? __seedFirstWaitingList + __nbWaitingList - 1 : __participants.Count - __nbWaitingList;
        int newSeed = currentSeed + _delta;

        if (newSeed < 1)
        {
            newSeed = 1;
        }
        else if (newSeed > maxSeed)
        {
            newSeed = maxSeed;
        }

        if (currentSeed == newSeed)
        {
            return;
        }

        __selectedParticipant.setSeed(newSeed);

        // Moving up (negative delta) pushes the passed participants down by one; moving down pulls
        // them up by one.
        int seedDelta = _delta > 0 ? -1 : 1;
        // For regular participants the list index is the seed minus one. For the waiting list the
        // offset seedFirst minus (indexFirst plus 1) turns a seed into an index. Example: first
        // waiting seed 17 at index 3 gives an offset of 13, so seed 18 sits at index 4.
        int shiftIndex = newSeed - 1;
        int oldIndex = currentSeed - 1;
        if (__selectedParticipant.isWaitingList())
        {
            shiftIndex -= __seedFirstWaitingList - (__indexFirstWaitingList + 1);
            oldIndex -= __seedFirstWaitingList - (__indexFirstWaitingList + 1);
        }
        int shiftSeed = newSeed;

        // Example: a regular participant at seed 5 moved by -3 lands at 2, indices 1, 2 and 3 get
        // seeds 3, 4 and 5, and the loop stops at index 4, the moved participant's old slot.
        while (shiftIndex != oldIndex)
        {
            __participants[shiftIndex].setSeed(shiftSeed + seedDelta);
            shiftIndex += seedDelta;
            shiftSeed += seedDelta;
        }

        // refreshList sorts by the new seeds, so the list order matches again.
        refreshList();
        setHasChanged(true);
    }

    public void seedMoveTop()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        // For the waiting list the delta lands exactly on the first waiting seed; for regular
        // participants -Count is clamped to seed 1 by seedMove.
        if (__selectedParticipant.isWaitingList())
        {
            seedMove(__seedFirstWaitingList - __selectedParticipant.getSeed());
        }
        else
        {
            seedMove(-__participants.Count);
        }       
    }

    public void seedMoveBottom()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        // These deltas are at least as large as needed, and seedMove clamps them to the group's
        // last seed.
        if (__selectedParticipant.isWaitingList())
        {
            seedMove(__seedFirstWaitingList + __nbWaitingList - 1);
        }
        else
        {
            if (__indexFirstWaitingList > 0)
            {
                seedMove(__indexFirstWaitingList + 1);
            }
            else
            {
                seedMove(__participants.Count);
            }
        }        
    }

    /// <summary>
    /// Offers only participants in the same group as the selection (both waiting list or both
    /// regular), keyed by id and labelled "seed - name". The one chosen trades seeds with the
    /// selection.
    /// </summary>
    public void onBtnSeedSwap()
    {
        if(__selectedParticipant == null)
        {
            return;
        }

        Dictionary<string, string> swapOptions = new Dictionary<string, string>();
        for(int i = 0; i < __participants.Count; i++)
        {
            bool mayBeOfferedInTheList = true;

            if(__participants[i] == __selectedParticipant)
            {
                mayBeOfferedInTheList = false;
            }
            else if(__participants[i].isWaitingList() && !__selectedParticipant.isWaitingList())
            {
                mayBeOfferedInTheList = false;
            }
            else if(!__participants[i].isWaitingList() && __selectedParticipant.isWaitingList())
            {
                mayBeOfferedInTheList = false;
            }

            if (mayBeOfferedInTheList)
            {
                string id = __participants[i].getId();
                string name = __participants[i].getSeed().ToString() + " - " + __participants[i].getName();
                swapOptions.Add(id, name);
            }
        }

        getUICtrl().popupInputDropDown("participant_list_seed_swap_popup_title", "participant_list_seed_swap_popup_field", swapOptions, "", delegate (bool _ok, string _id)
        {
            if (_ok)
            {
                BSOrganizationEventParticipant participant = find(_id);
                if(participant != null)
                {
                    // The seeds are swapped through a temporary; refreshList then sorts both into
                    // their new places.
                    int seedingTemp = participant.getSeed();
                    participant.setSeed(__selectedParticipant.getSeed());
                    __selectedParticipant.setSeed(seedingTemp);

                    refreshList();
                    setHasChanged(true);
                }
            }
        });
    }

    /// <summary>
    /// Linear search by participant id; returns null when nothing matches.
    /// </summary>
    protected BSOrganizationEventParticipant find(string _id)
    {
        for(int i = 0; i < __participants.Count; i++)
        {
            if(__participants[i].getId() == _id)
            {
                return __participants[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Puts back the loaded seeds from the snapshot; refreshList then sorts and renumbers them
    /// again.
    /// </summary>
    public void undo()
    {
        foreach (KeyValuePair<BSOrganizationEventParticipant, int> entry in __originalSeeding)
        {
            entry.Key.setSeed(entry.Value);
        }

        setHasChanged(false);
        refreshList();
    }

    public void saveSeeding()
    {
        // A failed save keeps the edits on screen and says so; otherwise the reload resets the
        // snapshot to the saved seeds.
        saveSeedingRaw(delegate (int _error)
        {
            if (_error != BSApp.ERROR_NONE)
            {
                getUICtrl().popupInformation("participant_edit_popup_error_title", "participant_edit_popup_error_content");
                return;
            }
            setSelectedParticipant(null);
            reloadContent(true);
        });
    }

    /// <summary>
    /// Sends only the participants whose seed differs from the snapshot, so participants missing
    /// from the snapshot are never sent. The callback receives the server's error code.
    /// </summary>
    protected void saveSeedingRaw(Action<int> _callback)
    {
        List<BSOrganizationEventParticipant> seedingToChange = new List<BSOrganizationEventParticipant>();
        foreach (KeyValuePair<BSOrganizationEventParticipant, int> entry in __originalSeeding)
        {
            if (entry.Key.getSeed() != entry.Value)
            {
                seedingToChange.Add(entry.Key);
            }
        }

        getApp().admin_updateSeeding(seedingToChange, _callback);
    }

    /// <summary>
    /// Returns "_team" only when a team is selected; callers add it to localization keys to get
    /// team wording.
    /// </summary>
    protected string getTeamSuffix()
    {
        if(__selectedParticipant != null)
        {
            if(!__selectedParticipant.isTeam())
            {
                return "";
            }
            return "_team";
        }
        return "";
    }

    /// <summary>
    /// Builds the action menu for the selection. Edit and division change are always offered, and
    /// roster management only for teams. The removal options depend on whether the participant is
    /// linked to an order and on its registration status.
    /// </summary>
    public void onBtnParticipantEdit()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        string suffix = getTeamSuffix();
        Dictionary<string, string> actions = new Dictionary<string, string>();
        actions.Add(PARTICIPANT_ACTION_EDIT_INFO, ISLocalization.Localize("participant_list_participant_action_edit_info" + suffix));
        if(__selectedParticipant.isTeam())
        {
            actions.Add(PARTICIPANT_ACTION_MANAGE_ROSTER, ISLocalization.Localize("participant_list_participant_action_manage_roster"));
        }
        actions.Add(PARTICIPANT_ACTION_CHANGE_DIVISION, ISLocalization.Localize("participant_list_participant_action_change_division"));
        // Participants with no order link are removed directly. Linked ones that are not confirmed
        // can be confirmed or cancelled, and the rest are removed from registration with a refund
        // question.
        if(!__selectedParticipant.isLinkedToOrder())
        {
            actions.Add(PARTICIPANT_ACTION_REMOVE_FROM_MANUAL, ISLocalization.Localize("participant_list_participant_action_remove_manual" + suffix));
        }
        else
        {
            if (__selectedParticipant.getRegistrationStatus() == BSOrganizationEventParticipant.Registration.notconfirmed)
            {
                actions.Add(PARTICIPANT_ACTION_REG_CONFIRM, ISLocalization.Localize("participant_list_participant_action_reg_confirm"));
                actions.Add(PARTICIPANT_ACTION_REG_CANCEL, ISLocalization.Localize("participant_list_participant_action_reg_cancel"));
            }
            else
            {
                actions.Add(PARTICIPANT_ACTION_REMOVE_FROM_REG, ISLocalization.Localize("participant_list_participant_action_remove_reg"));
            }
        }
        getUICtrl().popupInputDropDown("participant_list_participant_action_title" + suffix, "participant_list_participant_action_label", actions, "", delegate (bool _ok, string _action) 
        {
            if (_ok)
            {
                if(_action == PARTICIPANT_ACTION_EDIT_INFO)
                {
                    participant_edit();
                }
                else if(_action == PARTICIPANT_ACTION_MANAGE_ROSTER)
                {
                    getUICtrl().showPage_roster_list(__selectedParticipant.getIdUser());
                }
                else if(_action == PARTICIPANT_ACTION_REMOVE_FROM_MANUAL)
                {
                    removeParticipant();
                }
                else if(_action == PARTICIPANT_ACTION_REMOVE_FROM_REG)
                {
                    removeParticipantFromReg();
                }
                else if(_action == PARTICIPANT_ACTION_CHANGE_DIVISION)
                {
                    changeParticipantDivision();
                }
                else if(_action == PARTICIPANT_ACTION_REG_CONFIRM)
                {
                    confirmParticipantRegistration();
                }
                else if(_action == PARTICIPANT_ACTION_REG_CANCEL)
                {
                    cancelParticipantRegistration();
                }
            }
        }, false, true);
    }

    protected void participant_edit()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        getUICtrl().showPage_participant_edit(__selectedParticipant);
    }

    protected void changeParticipantDivision()
    {
        if(__selectedParticipant == null)
        {
            return;
        }

        // Every other division of the event is offered as a target; if there is none, an
        // information popup is shown instead.
        getApp().event_getDivisions(getUICtrl().getSelectedEvent(), true, false, delegate (List<BSEventDivision> _divisions)
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            for(int i = 0; i < _divisions.Count; i++)
            {
                if(_divisions[i].getId() != __id)
                {
                    list.Add(_divisions[i].getId(), _divisions[i].getDivisionName());
                }
            }

            if(list.Count > 0)
            {
                getUICtrl().popupInputDropDown("participant_list_popup_change_division_title", "participant_list_popup_change_division_lbl_choose_destination", list, "", delegate(bool _ok, string _destinationId)
                {
                    if(_ok)
                    {
                        // A null result means the move failed and the list is left as it is. On
                        // success the list reloads, because the participant has left this
                        // division.
                        getApp().admin_moveEventParticipant(__selectedParticipant.getId(), _destinationId, __id, delegate (BSOrganizationEventParticipant _newParticipant)
                        {
                            if (_newParticipant != null)
                            {
                                setSelectedParticipant(null);
                                reloadContent(true);
                            }
                            else
                            {
                                getUICtrl().popupInformation("participant_list_popup_change_division_title", "participant_list_popup_change_division_error", null, "", true);
                            }
                        });
                    }
                }, false);
            }
            else
            {
                getUICtrl().popupInformation("participant_list_popup_change_division_title", "participant_list_popup_change_division_no_division");
            }
        });
    }

    protected void confirmParticipantRegistration()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        string teamSuffix = getTeamSuffix();
        getUICtrl().popupQuestion("participant_edit_ask_delayed_confirm_title", "participant_edit_ask_delayed_confirm_content" + teamSuffix, delegate (bool _ok)
        {
            if (_ok)
            {
                // On success only the local status is updated and the list is redrawn, with no
                // reload.
                getApp().admin_confirmEventParticipant(__selectedParticipant.getId(), __selectedParticipant.getIdDivision(), delegate (int _error)
                {
                    if (_error == BSApp.ERROR_NONE)
                    {
                        __selectedParticipant.setRegistrationStatus(BSOrganizationEventParticipant.Registration.confirmed);
                        refreshList();
                    }
                    else
                    {
                        string contentTranslationKey = "participant_edit_popup_error_content_confirm_other" + teamSuffix;
                        // Error codes -4 and -5 pick the payment message; any other error uses the
                        // general one.
                        if (_error == -4 || _error == -5)
                        {
                            contentTranslationKey = "participant_edit_popup_error_content_confirm_payment";
                        }
                        getUICtrl().popupInformation("participant_edit_popup_error_title", contentTranslationKey);
                    }
                });
            }
        });
    }

    protected void cancelParticipantRegistration()
    {
        if(__selectedParticipant == null)
        {
            return;
        }

        // Cancelling goes through removeParticipant, so a second deletion question follows, with
        // no refund.
        getUICtrl().popupQuestion("participant_edit_ask_delayed_cancel_title", "participant_edit_ask_delayed_cancel_content", delegate (bool _ok)
        {
            if (_ok)
            {
                removeParticipant();
            }
        });
    }

    protected void removeParticipantFromReg()
    {
        if (__selectedParticipant == null)
        {
            return;
        }

        string teamSuffix = getTeamSuffix();
        // The answer here only sets the refund choice; both yes and no go on to removeParticipant,
        // which asks about the deletion itself.
        getUICtrl().popupQuestion("participant_edit_ask_delete_title" + teamSuffix, "participant_edit_ask_delete_content_refund" + teamSuffix, delegate (bool _ok)
        {
            removeParticipant(_ok);
        });
    }

    /// <summary>
    /// Has no null check of its own; each caller checks the selection first.
    /// </summary>
    protected void removeParticipant(bool _refundAll = false)
    {
        string teamSuffix = getTeamSuffix();
        getUICtrl().popupQuestion("participant_edit_ask_delete_title" + teamSuffix, "participant_edit_ask_delete_content" + teamSuffix, delegate (bool _ok)
        {
            if (_ok)
            {
                getApp().admin_deleteEventParticipant(__selectedParticipant.getId(), __selectedParticipant.getIdDivision(), delegate (int _error)
                {
                    if (_error == BSApp.ERROR_NONE)
                    {
                        // Removing the participant from the snapshot keeps saveSeedingRaw from
                        // sending it. fixSeeds then closes the gap it leaves, and the status count
                        // is updated.
                        __originalSeeding.Remove(__selectedParticipant);
                        __participants.Remove(__selectedParticipant);

                        setSelectedParticipant(null);

                        fixSeeds();
                        getView().setStatus(__participants.Count, __heatDraw.getSeedingNbRiders());

                        refreshList();
                    }
                    else
                    {
                        getUICtrl().popupInformation("participant_edit_popup_error_title", "participant_edit_popup_error_content_delete" + teamSuffix, null, "", true);
                    }
                }, _refundAll);
            }
        });
    }

    public override void canClose(Action<bool> _callback)
    {
        if (__hasChanged)
        {
            // Leaving with unsaved seed moves asks to save; closing goes ahead only if that save
            // succeeds.
            getUICtrl().popupQuestion("participant_edit_ask_save_before_close_title", "participant_edit_ask_save_before_close_content", delegate (bool _ok)
            {
                if (_ok)
                {
                    saveSeedingRaw(delegate (int _error)
                    {
                        // The selection is cleared whether or not the save failed.
                        setSelectedParticipant(null);
                        if (_error != BSApp.ERROR_NONE) getUICtrl().popupInformation("participant_edit_popup_error_title", "participant_edit_popup_error_content");
                        // The callback is queued rather than called directly.
                        ISEventProcessor.QueueEvent(_callback, _error == BSApp.ERROR_NONE);
                    });
                }
                else
                {
                    // Declining drops the unsaved moves and lets the screen close.
                    ISEventProcessor.QueueEvent(_callback, true);
                }
            });
        }
        else
        {
            ISEventProcessor.QueueEvent(_callback, true);
        }
    }

    /// <summary>
    /// Export is offered only on desktop platforms or in the editor.
    /// </summary>
    protected bool canExport()
    {
        return ISUnityUtils.IsWindows() || ISUnityUtils.IsMac() || ISUnityUtils.IsEditor();
    }
    /// <summary>
    /// Import also needs export to be possible, and it is blocked when the division has a
    /// registration price above 0; a division that is not found does not block it.
    /// </summary>
    protected bool canImport()
    {
        if(!canExport())
        {
            return false;
        }

        BSEventDivision division = getApp().getDivision(__id);
        if(division != null && division.getRegistrationPrice() > 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Reseeding from a tour is always listed; import and export appear only when allowed.
    /// </summary>
    public void onBtnMenu()
    {
        Dictionary<string, string> items = new Dictionary<string, string>();

        if(canImport())
        {
            items.Add(MENU_ACTION_IMPORT, ISLocalization.Localize("participant_list_popup_menu_action_import"));
        }

        items.Add(MENU_ACTION_SEED_FROM_TOUR, ISLocalization.Localize("participant_list_popup_menu_action_reseed_tour"));

        if (canExport())
        {
            items.Add(MENU_ACTION_EXPORT, ISLocalization.Localize("participant_list_popup_menu_action_export"));
        }

        getUICtrl().popupInputDropDown("participant_list_popup_menu_title", "participant_list_popup_menu_label", items, "", delegate (bool _ok, string _action) 
        {
            if (_ok)
            {
                if (_action == MENU_ACTION_SEED_FROM_TOUR)
                {
                    reseedFromTour();
                }
                else if (_action == MENU_ACTION_EXPORT)
                {
                    openExportMenu();
                }
                else if (_action == MENU_ACTION_IMPORT)
                {
                     openImport();
                }
            }
        }, false, true);    
    }

    protected void reseedFromTour()
    {
        BSEventDivision division = getApp().getDivision(__id);
        if(division != null)
        {
            // Get divisions in the same tour that match this one
            getApp().tour_getDivisionList(getUICtrl().getSelectedOrganization(), division.getDivisionId(), division.getSport().ToString(), division.isTeam(), (_options) =>
            {
                // The options map tour division ids to names for the dropdown.
                if(_options.Count > 0)
                {
                    getUICtrl().popupInputDropDown("participant_list_popup_reseed_title", "participant_list_popup_reseed_label", _options, "", delegate (bool _ok, string _tourDivisionId)
                    {
                        if(_ok)
                        {
                            reseedFromTourDivision(_tourDivisionId);
                        }
                    }, false);
                }
                else
                {
                    getUICtrl().popupInformation("participant_list_popup_reseed_title", "participant_list_popup_reseed_list_empty");
                }
            });
        }
        else
        {
            // With no division found, the reseed is only logged and nothing else happens.
            Debug.LogError("Error while getting the division???");
        }
        
    }

    /// <summary>
    /// Rebuilds every seed from a tour ranking. Participants ranked in the tour come first, in
    /// ranking order, and the rest follow in their current list order. Example: list A, B, C and
    /// ranking C, X, A give C=1, A=2, B=3, and X matches no one.
    /// </summary>
    protected void reseedFromTourDivision(string _id)
    {
        getApp().startLoading();
        getApp().tour_getRanking(_id, false, (_ranking) =>
        {
            // Reset all seeds
            for(int i = 0; i < __participants.Count; i++)
            {
                __participants[i].setSeed(-1);
            }

            // Redo seeds
            int resultedSeed = 1;
            // Matching is by user id; each participant whose user appears in the ranking takes the
            // next seed.
            for(int i = 0; i < _ranking.Count; i++)
            {
                string userId = _ranking[i].getIdUser();
                for (int j = 0; j < __participants.Count; j++)
                {
                    if (__participants[j].getIdUser() == userId)
                    {
                        __participants[j].setSeed(resultedSeed++);
                    }
                }
            }

            // Add those without points
            for (int j = 0; j < __participants.Count; j++)
            {
                if (__participants[j].getSeed() == -1)
                {
                    __participants[j].setSeed(resultedSeed++);
                }
            }

            // refreshList sorts by the new seeds and renumbers, which moves waiting-list
            // participants into their own range.
            refreshList();
            setHasChanged(true);

            // The loading state ends only inside the callback.
            getApp().stopLoading();
        }, -1, -1);
    }

    protected void openExportMenu()
    {
        // Exports the participant data of this division.
        getApp().exportData("participant_list_popup_export_title", "division_participant", __id);
    }

    protected void openImport()
    {
        // Imported entrants are seeded after the highest seed, as the ones added by search are.
        __maxSeed = 1;
        // Example: seeds 1 to 5 give 6, and an empty list gives 1.
        for (int i = 0; i < __participants.Count; i++) if (__participants[i].getSeed() >= __maxSeed) __maxSeed = __participants[i].getSeed() + 1;
        // Passes whether the event is a test event.
        getUICtrl().importParticipants("participant", getApp().event_isTest());
    }
}
