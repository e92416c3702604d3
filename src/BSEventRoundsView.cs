/*
 * Rounds list view: it names the round row prefab and accepts only BSEventMgtAction_round objects
 * as list items.
 */
using UnityEngine;

public class BSEventRoundsView : BSAppScreenPageListView
{
    //--------------------------------------------------
    // Setup

    protected override string getPrefabName()
    {
        return "list_item_round";
    }

    protected override bool isItemValid<T>(T _item)
    {
        // Any other object, including null, is rejected.
        if (!(_item is BSEventMgtAction_round))
            return false;
        return true;
    }
}
