/*
 * View for round results. Each row and the ranking header get a callback that asks the controller
 * to cycle the shown data column, and changeDataType relabels the header and switches every row to
 * the new column. The header is created at most once per list fill; emptyList clears it, so the
 * next fill creates one with the current label. timeToRefresh asks the controller to reload while
 * keeping the scroll position.
 */
using UnityEngine;

public class BSEventRoundResultsView : BSAppScreenPageListView
{
    protected BSListItem_raceHeader __header;

    protected BSEventRoundResultsController getCtrl()
    {
        return __ctrl as BSEventRoundResultsController;
    }

    //--------------------------------------------------
    // Setup

    protected override string getPrefabName()
    {
		return "list_item_round_participant_result";
    }

    public override void emptyList()
    {
        base.emptyList();
        __header = null;
    }

    public void addHeader()
    {
        // The guard keeps repeated processItems calls from stacking headers. If the added
        // separator is not a race header, the cast gives null and no callback is set.
        if(__header == null)
        {
            string dataType = getCtrl().getSelectedData();
            string dataLabel = getCtrl().getDataLabel(dataType);
            __header = addSeparatorRankingHeader(dataLabel, false, null, "list_item_race_header") as BSListItem_raceHeader;
            if(__header != null)
                __header.setOnBtnDataTypeCallback(onBtnChangeDataType);
        }
    }

    protected override void processAddedItem<T>(T _item, BSListItem _script)
    {
        BSListItem_round_participantResult resultItem = _script as BSListItem_round_participantResult;
        if (resultItem != null)
            resultItem.setOnBtnDataTypeCallback(onBtnChangeDataType);
    }

    //----------------------------------------------------------------------
    // Events

    public void onBtnChangeDataType()
    {
        getCtrl().onBtnChangeDataType();
    }

    public void changeDataType(string _type)
    {
        if(__header != null)
        {
            string dataLabel = getCtrl().getDataLabel(_type);
            __header.setLabel(dataLabel);
        }

        // Rows that are not result items, such as the header, are skipped.
        for (int i = 0; i < __items.Count; i++)
        {
            BSListItem_round_participantResult item = __items[i] as BSListItem_round_participantResult;
            if (item != null)
                item.setDataType(_type);
        }
    }

    public void startRefresh()
    {
    }

    public void timeToRefresh()
    {
        if (getCtrl() != null)
            getCtrl().refresh();
    }
}
