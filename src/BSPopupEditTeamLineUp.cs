/*
 * Shows a popup where a team's lineup is edited for one heat participant, and hands the result
 * back through a queued callback. `init` copies the participant's roster and its lineup map, which
 * is keyed by user id with exported override data as values. Every button or list action changes
 * `__roster` or `__lineup` and then calls `refreshLists`, which rebuilds both lists from scratch.
 * Per-player edits are done in secondary popups. While one of these is open, this popup is
 * deactivated, and it is reactivated in that popup's callback. Closing or confirming hides the
 * popup and queues the callback with the OK flag and `__lineup`.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Video;
using UnityEngine.UI;

public class BSPopupEditTeamLineUp : ISPopupModule
{
    public const string PARAM_CALLBACK = "callback";
    public const string PARAM_HEAT_PARTICIPANT = "heat_participant";
    public const string PARAM_IS_TEST = "event_is_test";

    protected const string ACTION_REMOVE = "remove";
    protected const string ACTION_EDIT_NUMBER = "edit_number";
    protected const string ACTION_EDIT_POSITION = "edit_position";
    protected const string ACTION_EDIT_STATUS = "edit_status";

    public GameObject m_btnRemove;
    public GameObject m_btnEdit;

    public ISUIVerticalLayout m_listRoster;
    public ISUIVerticalLayout m_listLineup;

    public BSText             m_lblLineup;


    protected string __idTeam = "";
    protected bool __isTest;
    /// <summary>
    /// Copy of the participant's roster. It can grow when placeholder entries are appended by
    /// `onBtnAddPlaceholders`.
    /// </summary>
    protected List<BSUserRoster> __roster = new List<BSUserRoster>();
    /// <summary>
    /// Lineup state sent back to the caller: user id to the string from `exportOverrideData`. A
    /// user is in the lineup exactly when its id is a key here.
    /// </summary>
    protected Dictionary<string, string> __lineup = new Dictionary<string, string>();

    protected BSApp.Sport __sport;
    /// <summary>
    /// Receives (confirmed, lineup). It is queued through `ISEventProcessor` rather than invoked
    /// directly.
    /// </summary>
    protected Action<bool, Dictionary<string, string>> __callback;

    public override string getName()
    {
        return "";
    }

    protected override void init(Dictionary<string, object> _params)
    {
        // The callback is read before the participant check, so even an invalid participant still
        // queues it, with `false` and the initially empty lineup.
        __callback = _params[PARAM_CALLBACK] as Action<bool, Dictionary<string, string>>;
        // Direct unboxing: the params must hold a bool under this key, or `init` throws before
        // anything else is set up.
        __isTest = (bool)_params[PARAM_IS_TEST];

        BSEventMgtHeatParticipant participant = _params[PARAM_HEAT_PARTICIPANT] as BSEventMgtHeatParticipant;
        // Without a participant there is nothing to edit, so the popup closes at once through the
        // same path as the close button.
        if(participant == null)
        {
            onBtnClose();
            return;
        }

        __idTeam = participant.getUserId();
        __roster = participant.getRoster(true);
        __lineup = participant.getLineup(true);
        __sport = participant.getSport();

        // fill lists
        refreshLists();
    }

    /// <summary>
    /// Rebuilds both UI lists from `__roster` and `__lineup` and updates the status label. It is
    /// called after every change, so the lists never keep stale items or click handlers.
    /// </summary>
    protected void refreshLists()
    {
        m_listRoster.emptyLayout();
        m_listLineup.emptyLayout();

        // ROSTER: add all users that are not part of the current line up
        for (int i=0; i<__roster.Count; i++)
        {
            string idUserI = __roster[i].getIdUser();
            if (!__lineup.ContainsKey(idUserI))
            {
                // Roster entries outside the lineup lose any number, position or status overrides.
                // A player who is removed and then re-added starts again from the roster defaults.
                __roster[i].clearOverride();

                // Placeholders are never offered in the roster list. They reach the lineup only
                // through the add-all and add-placeholders buttons.
                if (!__roster[i].isPlaceholder())
                {
                    addRosterToList(__roster[i], m_listRoster, true);
                }
            }
        }

        // get lineup
        List<BSUserRoster> lineup = BSPlayConfiguration.BuildFinalLineup(__roster, __lineup);
        // The displayed lineup comes from `BuildFinalLineup` combining the roster with the
        // override map, not from `__lineup` directly. Any lineup id that this builder does not
        // resolve is not shown or counted.
        for(int i=0; i< lineup.Count; i++)
        {
            addRosterToList(lineup[i], m_listLineup, false);
        }

        // display warning messages on lineup
        string msgStatus = "";
        // The label turns to the error style when the lineup has fewer players than the sport puts
        // on court. For example, 4 players against an on-court count of 5 uses `txt_error`, and 5
        // or more uses `txt_info`.
        string msgStatusStyle = (lineup.Count < BSSports.GetNbPlayersOnCourtForSport(__sport)) ? "txt_error" : "txt_info";

        // Three wordings: none, exactly one, or several. Only the last inserts the count, e.g. 7
        // players gives the multi text with 7.
        if (lineup.Count == 0)
        {
            msgStatus = ISLocalization.Localize("headjudge_scoring_popup_editlineup_lineup_status_empty");
        }
        else if (lineup.Count == 1)
        {
            msgStatus = ISLocalization.Localize("headjudge_scoring_popup_editlineup_lineup_status_single");
        }
        else
        {
            msgStatus = ISLocalization.LocalizeAndReplace("headjudge_scoring_popup_editlineup_lineup_status_multi", lineup.Count);
        }

        m_lblLineup.setText(msgStatus, false);
        m_lblLineup.setStyle(msgStatusStyle);
    }
    
    /// <summary>
    /// Instantiates a roster list item under `_list`. The click handler decides what happens: a
    /// roster item joins the lineup, a lineup item opens the action menu.
    /// </summary>
    protected void addRosterToList(BSUserRoster _item, ISUIVerticalLayout _list, bool _isRoster)
    {
        // create items
        GameObject g = ISUIController.Instance.createGameObject("list_item_roster_light", ISUIController.PrefabType.ListItem, _list.gameObject);
        if (g != null)
        {
            BSListItem_roster item = g.GetComponent<BSListItem_roster>();
            // If the prefab lacks a `BSListItem_roster` component, the object is still created
            // under the list but never registered or wired.
            if (item != null)
            {
                _list.addItem(g, true, ISUIListItem.Type.item);

                // add click callback
                if (_isRoster)
                {
                    // The delegate captures this `_item`, so each row acts on its own roster entry
                    // after the loop moves on.
                    item.onClick.AddListener(delegate () { onRosterClick(_item); });
                }
                else
                {
                    item.onClick.AddListener(delegate () { onLineupClick(_item); });
                }

                item.setItem(_item);
            }
        }
    }

    /// <summary>
    /// One click adds the player with a default game status, then rebuilds both lists so the player
    /// moves from roster to lineup.
    /// </summary>
    public void onRosterClick(BSUserRoster _item)
    {
        addToLineup(_item);

        refreshLists();
    }

    public void onLineupClick(BSUserRoster _item)
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        options.Add(ACTION_REMOVE, ISLocalization.Localize("headjudge_scoring_popup_editlineup_action_remove"));
        // Placeholders get no number-edit action. The other three actions are always offered.
        if (!_item.isPlaceholder())
        {
            options.Add(ACTION_EDIT_NUMBER, ISLocalization.Localize("headjudge_scoring_popup_editlineup_action_edit_number"));
        }
        options.Add(ACTION_EDIT_POSITION, ISLocalization.Localize("headjudge_scoring_popup_editlineup_action_edit_position"));
        options.Add(ACTION_EDIT_STATUS, ISLocalization.Localize("headjudge_scoring_popup_editlineup_action_edit_status"));

        // Hidden while the action dropdown is shown. Every branch of the callback reactivates it
        // first, including cancel.
        gameObject.SetActive(false);
        BSAdminAppUI.GetInstance().popupInputDropDown("headjudge_scoring_popup_editlineup_action_popup_title", "headjudge_scoring_popup_editlineup_action_popup_content", options, "", delegate (bool _ok, string _action) {
            gameObject.SetActive(true);

            if (_ok)
            {
                if (_action == ACTION_REMOVE)
                {
                    removeItemFromLineup(_item);
                }
                else if (_action == ACTION_EDIT_NUMBER)
                {
                    editItemNumber(_item);
                }
                else if (_action == ACTION_EDIT_POSITION)
                {
                    editItemPosition(_item);
                }
                else if (_action == ACTION_EDIT_STATUS)
                {
                    editItemStatus(_item);
                }
            }
        }
        , false, true);
    }

    /// <summary>
    /// Only the override entry is removed. The next refresh clears the player's overrides and shows
    /// them in the roster list again, unless they are a placeholder.
    /// </summary>
    protected void removeItemFromLineup(BSUserRoster _item)
    {
        __lineup.Remove(_item.getIdUser());

        refreshLists();
    }

    protected void editItemNumber(BSUserRoster _item)
    {
        int number = _item.getNumber();
        // Negative numbers are shown as 0 in the input. The comparison below still uses the real
        // number, so confirming 0 for a player at -1 counts as a change.
        if (number < 0)
        {
            number = 0;
        }

        gameObject.SetActive(false);

        BSAdminAppUI.GetInstance().popupInputInt("headjudge_scoring_popup_editlineup_edit_number_title", "headjudge_scoring_popup_editlineup_edit_number_content", "", number, false, delegate (bool _ok, int _newNumber) {
            gameObject.SetActive(true);

            if (_ok)
            {
                // Nothing is written when the number is unchanged. Otherwise the override is
                // applied to the roster object and re-exported into `__lineup`, so the map stays
                // in step with the object.
                if (_item.getNumber() != _newNumber)
                {
                    _item.setNumberOverride(_newNumber);

                    // update line up
                    __lineup[_item.getIdUser()] = _item.exportOverrideData();

                    refreshLists();
                }
            }
        });
    }

    protected void editItemPosition(BSUserRoster _item)
    {
        string currentPosition = _item.getPosition();
        // Positions offered depend on the sport stored in `init`. The current position preselects
        // the dropdown.
        Dictionary<string, string> options = BSApp.Instance.getOptionsForSportPositions(__sport);

        gameObject.SetActive(false);

        BSAdminAppUI.GetInstance().popupInputDropDown("headjudge_scoring_popup_editlineup_edit_position_title", "headjudge_scoring_popup_editlineup_edit_position_content"
                                                        , options, currentPosition, delegate (bool _ok, string _newPosition) {

                                                            gameObject.SetActive(true);

                                                            if (_ok)
                                                            {
                                                                if (currentPosition != _newPosition)
                                                                {
                                                                    _item.setPositionOverride(_newPosition);

                                                                    // update line up
                                                                    __lineup[_item.getIdUser()] = _item.exportOverrideData();

                                                                    refreshLists();
                                                                }
                                                            }
                                                        }, false, true);
    }

    protected void editItemStatus(BSUserRoster _item)
    {
        // Dropdown keys are the numeric enum values as strings, so the current status, converted
        // with `ToString`, preselects the matching entry.
        int currentValue = _item.getGameStatus();
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add(((int)BSUserRoster.GameStatus.Starter).ToString(), ISLocalization.Localize("common_roster_game_status_0"));
        values.Add(((int)BSUserRoster.GameStatus.Substitute).ToString(), ISLocalization.Localize("common_roster_game_status_1"));
        values.Add(((int)BSUserRoster.GameStatus.NotPlaying).ToString(), ISLocalization.Localize("common_roster_game_status_2"));

        gameObject.SetActive(false);

        BSAdminAppUI.GetInstance().popupInputDropDown("headjudge_scoring_popup_editlineup_edit_gamestatus_title", "headjudge_scoring_popup_editlineup_edit_gamestatus_content"
                                                        , values, currentValue.ToString(), delegate (bool _ok, string _newValue) {

                                                            gameObject.SetActive(true);

                                                            // An unparsable key falls back to 0. The value is
                                                            // parsed before `_ok` is checked, but it is used
                                                            // only when confirmed and different from the current
                                                            // status.
                                                            int newValue = ISString.ParseInt(_newValue, 0);
                                                            if (_ok)
                                                            {
                                                                if (currentValue != newValue)
                                                                {
                                                                    _item.setGameStatus(newValue);

                                                                    // update line up
                                                                    __lineup[_item.getIdUser()] = _item.exportOverrideData();

                                                                    refreshLists();
                                                                }
                                                            }
                                                        }, false, true);
    }

    public override void onBtnClose()
    {
        callCallback(false);
    }

    public void onBtnOk()
    {
        callCallback(true);        
    }

    /// <summary>
    /// The popup is hidden before the callback is queued. The caller receives `__lineup` on both OK
    /// and cancel and must use the flag to decide whether to apply it.
    /// </summary>
    protected void callCallback(bool _ok)
    {
        closePopup();

        if (__callback != null)
        {
            ISEventProcessor.QueueEvent(__callback, _ok, __lineup);
        }
    }

    protected override void closePopup()
    {
        hide();
    }


    public void onBtnAddAll()
    {
        // add all roster item
        for (int i = 0; i < __roster.Count; i++)
        {
            // `addToLineup` skips players already present, so existing entries keep their status.
            // New ones fill the remaining starter slots in roster order and then become
            // substitutes.
            addToLineup(__roster[i]);
        }

        refreshLists();
    }

    /// <summary>
    /// Adds the user only if absent. The status is set on the roster object before export so that
    /// it is part of the stored override data.
    /// </summary>
    protected void addToLineup(BSUserRoster _user)
    {
        // if not already added
        if (!__lineup.ContainsKey(_user.getIdUser()))
        {
            // set default game status : starter unless starters are full
            int nbStartersMax = BSSports.GetNbPlayersOnCourtForSport(__sport);
            // With 5 players on court and 3 starters already in the lineup, the next two added
            // become starters and any later ones substitutes.
            int defaultGameStatus = (getNbStarters() < nbStartersMax) ? (int)BSUserRoster.GameStatus.Starter : (int)BSUserRoster.GameStatus.Substitute;
            _user.setGameStatus(defaultGameStatus);

            // add to line up
            __lineup.Add(_user.getIdUser(), _user.exportOverrideData());
        }
    }

    public void onBtnRemoveAll()
    {
        // The roster itself is untouched. The following refresh clears every roster entry's
        // overrides.
        __lineup.Clear();

        refreshLists();
    }

    public void onBtnEditRoster()
    {
        // Navigates to the team's roster page using the id stored in `init`. This popup is not
        // closed or updated here.
        BSAdminAppUI.GetInstance().showPage_roster_list(__idTeam);
    }

    /// <summary>
    /// Linear search by user id. It returns null when no roster entry matches.
    /// </summary>
    protected BSUserRoster findUserRoster(string _id)
    {
        for (int i = 0; i < __roster.Count; i++)
        {
            if (__roster[i].getIdUser() == _id)
            {
                return __roster[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the final lineup on every call and compares effective numbers. In
    /// `onBtnAddPlaceholders` this runs once for each of the 25 numbers.
    /// </summary>
    protected bool hasPlayerInLineupWithNumber(int _number)
    {
        // get lineup
        List<BSUserRoster> lineup = BSPlayConfiguration.BuildFinalLineup(__roster, __lineup);
        for (int i = 0; i < lineup.Count; i++)
        {
            if (lineup[i].getNumber() == _number)
            {
                return true;
            }
        }

        return false;
    }

    public void onBtnAddPlaceholders()
    {
        // Placeholders 1 to 25 are handled, each placeholder's number matching its loop index.
        int nbPlaceholders = 25;

        for (int i = 1; i <= nbPlaceholders; i++)
        {
            string placeholderId = BSUser.CreatePlaceholderId(i, __isTest);
            BSUserRoster placeholderRoster = findUserRoster(placeholderId);
            // A placeholder for this index is created only if the roster lacks one, so repeated
            // presses do not duplicate roster entries.
            if(placeholderRoster == null)
            {
                // add placeholder to roster at correct position
                placeholderRoster = BSUserRoster.CreateForPlaceholder(__idTeam, i, __isTest);

                // set the suggested position
                string playerPosition = BSSports.GetPlayingPositionForNumber(__sport, i);
                if (!ISString.IsEmpty(playerPosition))
                {
                    // Both the base position and the override are set. The override is what is
                    // exported into the lineup data.
                    placeholderRoster.setPosition(playerPosition); // for display
                    placeholderRoster.setPositionOverride(playerPosition); // for lineup
                }

                __roster.Add(placeholderRoster);
            }

            // is there already a player with this number? no need to add
            if (hasPlayerInLineupWithNumber(i))
            {
                // A number already used in the lineup, e.g. a real player wearing 7, means
                // placeholder 7 is left out of the lineup, though it stays in the roster.
                continue;
            }
            

            // add it to the lineup
            addToLineup(placeholderRoster);
        }

        refreshLists();
    }

    /// <summary>
    /// Counts lineup ids whose roster entry currently has the starter status. Ids without a roster
    /// entry are ignored.
    /// </summary>
    protected int getNbStarters()
    {
        int count = 0;
        foreach (KeyValuePair<string, string> kvp in __lineup)
        {
            BSUserRoster item = findUserRoster(kvp.Key);
            if(item != null)
            {
                if(item.getGameStatus() == (int)BSUserRoster.GameStatus.Starter)
                {
                    count++;
                }
            }
        }

        return count;
    }


}
