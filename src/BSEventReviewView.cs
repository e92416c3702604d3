/*
 * View for the event review page. It names the participant-ranking row prefab, shows or hides the
 * edit menu (labels, two number inputs, the tour dropdown and the edit button) and fills the
 * tour-division dropdown. User actions go to BSEventReviewController, and the dropdown's change
 * event is ignored while the view itself is filling it.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSEventReviewView : BSAppScreenPageListView
{
    public BSTextButton m_btnEdit;
    public GameObject m_lblPrizeMoney;
    public GameObject m_lblTourPoints;
    public ISInputText m_inputPrizeMoney;
    public ISInputText m_inputTourPoints;
    public ISDropdown m_listTourPoints;

    /// <summary>
    /// Set while the dropdown is filled in code, so the change handler does not send that selection
    /// back to the controller.
    /// </summary>
    protected bool __isManualChange = false;

    //--------------------------------------------------
    // Setup

    protected override string getPrefabName()
    {
        return "list_item_participant_ranking";
    }

    protected BSEventReviewController getCtrl()
    {
        return __ctrl as BSEventReviewController;
    }

    //----------------------------------------------------------------------
    // Delegate

    public void activateMenu(bool _activate, int _prizeMoney = 0, int _tourPoints = 0)
    {
        m_lblPrizeMoney.gameObject.SetActive(_activate);
        m_lblTourPoints.gameObject.SetActive(_activate);
        m_inputPrizeMoney.gameObject.SetActive(_activate);
        m_inputTourPoints.gameObject.SetActive(_activate);
        m_listTourPoints.gameObject.SetActive(_activate);
        m_btnEdit.setEnabled(_activate);
        // The inputs are reset even when the menu is hidden; with the defaults both become 0.
        m_inputPrizeMoney.setValue(_prizeMoney, false);
        m_inputTourPoints.setValue(_tourPoints, false);
    }

    public void initToursOptions(List<string> _tourDivisionIds, string _selection)
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        for(int i=0; i<_tourDivisionIds.Count; i++)
        {
            // Keys are tour division ids and values are their cached full names. A repeated id
            // would make Dictionary.Add throw.
            string fullName = BSApp.GetTourDivisionFullNameFromCache(_tourDivisionIds[i]);
            options.Add(_tourDivisionIds[i], fullName);
        }

        __isManualChange = true;
        m_listTourPoints.initOptions(options, false);
        m_listTourPoints.setValue(_selection);
        __isManualChange = false;
    }

    //----------------------------------------------------------------------
    // Events

    public void onTourPointsChanged(int _index)
    {
        if (__isManualChange)
            return;

        getCtrl().onSelectedTourOptionChanged(m_listTourPoints.getValue());
    }

    public void onBtnEdit()
    {
        // Both inputs are read as integers and passed on; the controller ignores them when no
        // participant is selected.
        getCtrl().onBtnEdit(m_inputPrizeMoney.getValueToInt(), m_inputTourPoints.getValueToInt());
    }

    public void onBtnNext()
    {
        getCtrl().onBtnNext();
    }
}
