/*
 * List view for the roster page that builds each row from the "list_item_roster" prefab.
 */
using UnityEngine;
using ISToolkit;

public class BSRosterListView : BSAppScreenPageListView
{
    protected override string getPrefabName()
    {
        return "list_item_roster";
    }

    protected BSRosterListController getCtrl()
    {
        return __ctrl as BSRosterListController;
    }
}
