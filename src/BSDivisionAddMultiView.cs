/*
 * List view for the multi-division screen. Its rows use the named template prefab. The controller
 * sets the save button's enabled state, and save clicks are forwarded to the controller's save.
 */
using UnityEngine;

public class BSDivisionAddMultiView : BSAppScreenPageListView
{
    public BSButton m_btnSave;


    protected override string getPrefabName()
    {
        return "list_item_organization_tpl_division_light";
    }

    protected BSDivisionAddMultiController getCtrl()
    {
        return __ctrl as BSDivisionAddMultiController;
    }

    public void setSaveStatus(bool _save)
    {
        // Having no save button assigned is allowed; the enabled state is then just not shown.
        if (m_btnSave != null) m_btnSave.setEnabled(_save);
    }

    public void showContent(bool _show)
    {
        m_mainContent.gameObject.SetActive(_show);
    }

    //
    // UI EVENTS
    //

    public void onBtnSave()
    {
        getCtrl().save();
    }
}
