/*
 * Drives the event review page, which walks through an event's divisions one at a time so that
 * prize money and tour points can be edited per participant. Opening reads the event id and
 * division index from the screen params and writes them back into history, then fetches the event.
 * afterReloadEvent then sets the title, loads object names, fills the tour-division dropdown and
 * requests that division's participants. Selecting a participant shows its values in the view's
 * menu, and edits go to the loaded participant object. onBtnNext moves to the next division and
 * reloads, or opens the event summary after the last one.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSEventReviewController : BSAdminAppScreenPageListCtrl 
{
    public const string PARAM_ID = "id";
    public const string PARAM_INDEX = "index";

    protected int __divisionIndex = 0;
    protected int __nbDivisions = 0;
    protected BSOrganizationEventParticipant __selectedItem = null;
    protected string __selectedTourDivisionId = "";

    //--------------------------------------------------
    // Setup

    public BSEventReviewController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }
     
    public override string getScreenCode() 
    {
        return "page_event_review";
    }

    protected BSEventReviewView getView()
    {
        return __view as BSEventReviewView;
    }

    //----------------------------------------------------------------------
    // URL

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // A missing id falls back to the event already selected in the UI, and a missing index
        // starts at division 0. The index is unboxed with a direct cast, so it must be stored as
        // an int.
        string id = _params.ContainsKey(PARAM_ID) ? _params[PARAM_ID] as string : getUICtrl().getSelectedEvent();
        int index = _params.ContainsKey(PARAM_INDEX) ? (int)_params[PARAM_INDEX] : 0;

        updateParams(id, index);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID, __id);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_INDEX, __divisionIndex);
    }

    protected void updateParams(string _id, int _divisionIndex)
    {
        __id = _id;
        __divisionIndex = _divisionIndex;
        // Keeps the UI-wide selected event in step with this page. The current screen entry then
        // carries the same id and index that initFromParams reads back.
        getUICtrl().setSelectedEvent(__id);
        updateHistoryParams();
    }

    //----------------------------------------------------------------------
    // Reloading

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders("");
        getView().open();
        __app.onScreenOpened(getScreenCode(), "");
        reloadContent(false);
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // The selection is cleared and the menu hidden before the fetch, so an edit cannot reach a
        // participant from the previous division.
        __selectedItem = null;
        getView().activateMenu(false);
        getApp().event_getInfo(__id, true, false, afterReloadEvent);
    }

    protected void afterReloadEvent(BSEvent _event)
    {
        // The fetch is asynchronous. If the view has closed in the meantime, or the event or the
        // division at the index is missing, the page is left as it is.
        if (!isViewInit())
            return;

        if (_event == null)
            return;

        BSEventDivision currentDivision = _event.getDivisionAt(__divisionIndex);
        if (currentDivision == null)
            return;

        __nbDivisions = _event.getNbDivisions();
        // Example: index 1 of 3 divisions named Open gives "2/3 - Open".
        string title = (__divisionIndex + 1) + "/" + __nbDivisions + " - " + currentDivision.getDivisionName();
        getUICtrl().setTopBarTitle(title, false, false);

        getApp().getObjectNames(currentDivision.getObjectNamesNeeded(), () =>
        {
            startLoading();
            List<string> tourDivisionIds = currentDivision.getTourDivisions();
            // The first tour division is the default target for tour points; with none the id is
            // empty.
            __selectedTourDivisionId = tourDivisionIds.Count > 0 ? tourDivisionIds[0] : "";
            getView().initToursOptions(tourDivisionIds, __selectedTourDivisionId);
            getApp().participant_getListForEvent(__id, currentDivision.getId(), true, false, reloadContent_back, false);
        });
    }

    protected override List<T> processItems<T>(List<T> _items)
    {
        List<BSOrganizationEventParticipant> validParticipants = new List<BSOrganizationEventParticipant>();
        for(int i=0; i<_items.Count; i++)
        {
            BSOrganizationEventParticipant item = _items[i] as BSOrganizationEventParticipant;
            // Only participants with a user are kept. The list is rebuilt as the participant type
            // and cast back to List<T>, so T is expected to be BSOrganizationEventParticipant.
            if (item != null && !item.isUserEmpty())
                validParticipants.Add(item);
        }
        return validParticipants as List<T>;
    }

    protected override void afterReload<T>(List<T> _items)
    {
        // Re-applies the highlight after the list reload; right after reloadContentRaw the
        // selection is null.
        getView().setSelected(__selectedItem, true);
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        __selectedItem = _item as BSOrganizationEventParticipant;
        // The menu shows the prize money and the tour points for the tour division chosen in the
        // dropdown.
        getView().activateMenu(true, __selectedItem.getPrizeMoney(), __selectedItem.getTourPoints(__selectedTourDivisionId));
        getView().setSelected(__selectedItem, true);
    }

    //----------------------------------------------------------------------
    // Events

    public void onSelectedTourOptionChanged(string _idTourDivision)
    {
        __selectedTourDivisionId = _idTourDivision;
        // Switching tour division refreshes the shown points only while a participant is selected.
        if(__selectedItem != null)
            getView().activateMenu(true, __selectedItem.getPrizeMoney(), __selectedItem.getTourPoints(__selectedTourDivisionId));
    }

    public void onBtnEdit(int _prizeMoney, int _tourPoints)
    {
        if (__selectedItem == null)
            return;

        // The values are set on the selected object and its list row is redrawn. Points are stored
        // under the currently chosen tour division.
        __selectedItem.setPrizeMoney(_prizeMoney);
        __selectedItem.setTourPoints(__selectedTourDivisionId, _tourPoints);
        getView().refreshItem(__selectedItem);
    }

    public void onBtnNext()
    {
        // Example: with 3 divisions, indexes 0 and 1 advance, and index 2 opens the summary.
        if(__divisionIndex < __nbDivisions - 1)
        {
            updateParams(__id, __divisionIndex + 1);
            reloadContent(false);
        }
        else //finish
        {
            getUICtrl().showPage_event_summary(true, __id);
        }
    }
}
