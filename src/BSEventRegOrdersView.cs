/*
 * Event orders list view: it only names the row prefab and casts the inherited controller to
 * BSEventRegOrdersController.
 */
using UnityEngine;

public class BSEventRegOrdersView : BSAppScreenPageListView
{
    //--------------------------------------------------
    // Setup

    protected override string getPrefabName()
    {
        return "list_item_userorder_event";
    }

    protected BSEventRegOrdersController getCtrl()
    {
        return __ctrl as BSEventRegOrdersController;
    }
}
