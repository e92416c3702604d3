/*
 * Shows the interferences and deductions of one heat as a single text and forwards each edit to
 * BSAdminAppUI, keyed by the heat's id. The list is built only in init, and the button handlers
 * change nothing locally, so new content shows only when init runs again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup managing the interferences and deductions of one heat. Adding opens the add popup with
/// the add callback; reopening, deleting and deductions go to the head-judge screen through
/// BSAdminAppUI. BSAdminAppUI refreshes it only while it shows the same heat (getHeatId).
/// </summary>
public class BSPopupInterferenceManage : ISPopupModule
{
    public const string PARAM_HEAT         = "heat";
    public const string PARAM_CALLBACK_ADD = "callback_add";

    public Text m_title;
    public Text m_list;

    protected BSEventMgtHeat __heat;
    protected Action<bool, Dictionary<string, object>> __callbackAdd;

    protected override void init(Dictionary<string, object> _params)
    {
        __heat = _params.ContainsKey(PARAM_HEAT) ? _params[PARAM_HEAT] as BSEventMgtHeat : null;
        __callbackAdd = _params.ContainsKey(PARAM_CALLBACK_ADD) ? _params[PARAM_CALLBACK_ADD] as Action<bool, Dictionary<string, object>> : null;

        if (m_title != null) m_title.text = (__heat != null) ? __heat.getName() : "";
        // Without a list widget or a heat, init stops after the title, and m_list keeps the text
        // it already had.
        if (m_list == null || __heat == null) return;
        string txt = "";
        List<BSEventMgtHeatParticipant> riders = __heat.getParticipants();
        List<BSEventMgtHeatInterference> all = __heat.getInterferences();
        // Entries are grouped by rider in participant order. For each rider, the whole
        // interference list is scanned and matched by user id, so an interference whose user is
        // not a participant of the heat is never listed.
        for (int r = 0; r < riders.Count; r++)
        {
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].getIdUser() != riders[r].getUserId()) continue;
                // Run and judge are shown one-based; for example, run index 1 with judge index 0
                // shows run "2" and judge "1". Each entry ends with "; ".
                txt += riders[r].getName(false, false) + " – " + ISLocalization.Localize("popup_input_score_run") + " " + (all[i].getRunIndex() + 1).ToString() + " – " + ISLocalization.Localize("popup_interference_set_judge") + " " + (all[i].getJudgeIndex() + 1).ToString() + "; ";
            }
            // Every ";" inside a deduction string is replaced with " -", so the "; " between
            // entries remains the only separator.
            for (int d = 0; d < riders[r].getDeductions().Count; d++) txt += riders[r].getName(false, false) + " – " + riders[r].getDeductions()[d].Replace(";", " -") + "; ";
        }
        m_list.text = txt;
    }

    /// <summary>
    /// Id of the heat shown, "" when none.
    /// </summary>
    public string getHeatId()
    {
        return (__heat != null) ? __heat.getId() : "";
    }

    public void onBtnAdd()
    {
        // The add popup receives the heat and the add callback exactly as they came into init.
        BSAdminAppUI.GetInstance().popupInterferenceAdd(__heat, __callbackAdd);
    }

    public void onBtnReopen(int _riderIndex, int _runIndex, int _slot)
    {
        // The heat id comes from getHeatId, so it is "" when the popup has no heat; the same holds
        // for the other head-judge calls.
        BSAdminAppUI.GetInstance().headJudge_reopenInterference(getHeatId(), _riderIndex, _runIndex, _slot);
    }

    public void onBtnDelete(int _riderIndex, int _runIndex, int _slot)
    {
        BSAdminAppUI.GetInstance().headJudge_deleteInterference(getHeatId(), _riderIndex, _runIndex, _slot);
    }

    public void onBtnAddDeduction(int _riderIndex, string _name, int _value)
    {
        BSAdminAppUI.GetInstance().headJudge_addDeduction(getHeatId(), _riderIndex, _name, _value);
    }

    public void onBtnDelDeduction(int _riderIndex, int _index)
    {
        BSAdminAppUI.GetInstance().headJudge_delDeduction(getHeatId(), _riderIndex, _index);
    }
}
