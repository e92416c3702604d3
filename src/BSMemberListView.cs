/*
 * Shows member rows built from the list_item_member prefab, together with the filter dropdown and
 * the paging controls. Button and dropdown events are forwarded to BSMemberListController.
 * __manualSet keeps dropdown updates made by the controller from coming back as user changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class BSMemberListView : BSAppScreenPageListView
{
    public ISDropdown m_listTypes;
    public BSText m_pageSituation;
    public BSTextButton m_btnPagePrevious;
    public BSTextButton m_btnPageNext;

    protected bool __manualSet = false;

    protected override string getPrefabName()
    {
        return "list_item_member";
    }

    protected BSMemberListController getCtrl()
    {
        return __ctrl as BSMemberListController;
    }

    public void setFilterType(Dictionary<string, string> _options, string _selection)
    {
        // While true, onListTypeChanged ignores the events raised by initOptions and setValue
        // below.
        __manualSet = true;

        m_listTypes.initOptions(_options, false);
        m_listTypes.setValue(_selection);

        __manualSet = false;
    }

    public void setPageStatus(int _page, int _nbPages)
    {
        // For example, _page 2 with 5 pages shows "3 / 5".
        m_pageSituation.setText((_page + 1) + " / " + _nbPages);

        m_btnPagePrevious.gameObject.SetActive(_page > 0);
        // On the last page, such as page 4 of 5, 4 < 4 is false and the next button hides.
        m_btnPageNext.gameObject.SetActive((_page < _nbPages - 1));
    }

    // events -------------------------
    public void onBtnPageNext()
    {
        getCtrl().onBtnPageNext();
    }

    public void onBtnPagePrevious()
    {
        getCtrl().onBtnPagePrevious();
    }

    /// <summary>
    /// The index is ignored. The selected option's id string is read instead.
    /// </summary>
    public void onListTypeChanged(int _value)
    {
        if (__manualSet)
            return;

        string value = m_listTypes.getValue();
        getCtrl().onListTypeChanged(value);
    }
}
