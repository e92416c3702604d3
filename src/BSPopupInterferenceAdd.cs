/*
 * Collects a rider index and a run index for a heat and returns both through the callback in a
 * dictionary. init reads the callback and heat from the params and resets both indices to zero.
 * setRider and setRun each change one index and redraw the line. OK and close both go through
 * callCallback, which closes the popup and queues the current indices, and the two differ only in
 * the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup adding an interference in a heat: the rider (zero-based) and the run (zero-based) are
/// chosen, and the callback gets them under "rider_index" and "run_index".
/// </summary>
public class BSPopupInterferenceAdd : ISPopupModule
{
    public const string PARAM_CALLBACK    = "callback";
    public const string PARAM_HEAT        = "heat";
    public const string PARAM_RIDER_INDEX = "rider_index";
    public const string PARAM_RUN_INDEX   = "run_index";

    public Text m_title;
    public Text m_value;

    protected Action<bool, Dictionary<string, object>> __callback;
    protected BSEventMgtHeat __heat;
    /// <summary>
    /// Both indices are stored as given: setRider and setRun do not check them against the heat's
    /// participants or runs.
    /// </summary>
    protected int __riderIndex = 0;
    protected int __runIndex = 0;

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, Dictionary<string, object>> : null;
        __heat = _params.ContainsKey(PARAM_HEAT) ? _params[PARAM_HEAT] as BSEventMgtHeat : null;
        __riderIndex = 0;
        __runIndex = 0;

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_interference_add_title", "");
        refresh();
    }

    protected void refresh()
    {
        List<BSEventMgtHeatParticipant> riders = __heat != null ? __heat.getParticipants() : new List<BSEventMgtHeatParticipant>();
        // An index at or past the end of the participant list shows an empty name instead of
        // failing; for example, rider index 3 in a heat of 3 riders shows "".
        string rider = __riderIndex < riders.Count ? riders[__riderIndex].getName(false, false) : "";
        // The run is shown one-based, so run index 0 is displayed as "1".
        if (m_value != null) m_value.text = rider + " – " + ISLocalization.Localize("popup_input_score_run") + " " + (__runIndex + 1).ToString();
    }

    public void setRider(int _riderIndex)
    {
        __riderIndex = _riderIndex;
        refresh();
    }

    public void setRun(int _runIndex)
    {
        __runIndex = _runIndex;
        refresh();
    }

    public void onBtnOk()
    {
        callCallback(true);
    }

    public override void onBtnClose()
    {
        callCallback(false);
    }

    protected void callCallback(bool _ok)
    {
        closePopup();
        // The popup is closed even when there is no callback, but then nothing is queued.
        if (__callback != null)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            values.Add(PARAM_RIDER_INDEX, __riderIndex);
            values.Add(PARAM_RUN_INDEX, __runIndex);
            ISEventProcessor.QueueEvent(__callback, _ok, values);
        }
    }
}
