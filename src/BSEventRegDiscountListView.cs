/*
 * List view for event registration discounts. It names the row prefab, turns its edit and delete
 * buttons on or off through activateMenu, and sends presses of those buttons to the
 * BSEventRegDiscountListController it gets by casting the inherited controller.
 */
using UnityEngine;

public class BSEventRegDiscountListView : BSAppScreenPageListView
{
    public BSTextButton m_btnEdit;
    public BSTextButton m_btnDelete;

    //--------------------------------------------------
    // Setup

    protected override string getPrefabName()
    {
        return "list_item_event_reg_discount";
    }

    protected BSEventRegDiscountListController getCtrl()
    {
        return __ctrl as BSEventRegDiscountListController;
    }

    //----------------------------------------------------------------------
    // Delegate

    public void activateMenu(bool _activate, string _name = "")
    {
        m_btnEdit.setEnabled(_activate);
    }

    /// <summary>
    /// A call that passes only the flag binds to this overload, because C# prefers the candidate
    /// that needs no default argument. It toggles both buttons, whereas the form with a name
    /// touches the edit button alone.
    /// </summary>
    public void activateMenu(bool _activate)
    {
        m_btnEdit.setEnabled(_activate);
        m_btnDelete.setEnabled(_activate);
    }

    //--------------------------------------------------------------
    // UI events

    public void onBtnEdit()
    {
        getCtrl().onBtnEdit();
    }

    public void onBtnDelete()
    {
        getCtrl().onBtnDelete();
    }
}
