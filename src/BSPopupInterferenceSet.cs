/*
 * Holds one interference and a zero-based judge index, lets the judge be changed when allowed, and
 * returns both through the callback. init reads the params with defaults (judge 0, editable), and
 * refresh shows the judge one-based. OK and close share callCallback, which closes the popup and
 * queues the same dictionary, with only the flag differing.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup setting an interference of a heat for a judge; the judge can be changed only when
/// judge_canedit is set. The callback gets "interference" and "judge".
/// </summary>
public class BSPopupInterferenceSet : ISPopupModule
{
    public const string PARAM_CALLBACK      = "callback";
    public const string PARAM_INTERFERENCE  = "interference";
    public const string PARAM_JUDGE         = "judge";
    public const string PARAM_JUDGE_CANEDIT = "judge_canedit";

    public Text m_title;
    public Text m_judge;

    protected Action<bool, Dictionary<string, object>> __callback;
    protected BSEventMgtHeatInterference __interference;
    protected int __judge = 0;
    protected bool __judgeCanEdit = true;

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, Dictionary<string, object>> : null;
        __interference = _params.ContainsKey(PARAM_INTERFERENCE) ? _params[PARAM_INTERFERENCE] as BSEventMgtHeatInterference : null;
        // These are unboxing casts, so a value of another type under the judge or judge_canedit
        // keys throws InvalidCastException.
        __judge = _params.ContainsKey(PARAM_JUDGE) ? (int)_params[PARAM_JUDGE] : 0;
        __judgeCanEdit = _params.ContainsKey(PARAM_JUDGE_CANEDIT) ? (bool)_params[PARAM_JUDGE_CANEDIT] : true;

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_interference_set_title", "");
        refresh();
    }

    protected void refresh()
    {
        // Judge index 0 is shown as "1" in place of "%v" in the localized text.
        if (m_judge != null) m_judge.text = ISLocalization.LocalizeAndReplace("popup_interference_set_judge", (__judge + 1).ToString(), "%v");
    }

    public void setJudge(int _judge)
    {
        // When editing is off, the call is ignored silently and the judge from init stays.
        if (!__judgeCanEdit) return;
        __judge = _judge;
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
        if (__callback != null)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            // The interference object received in init is returned as is, or null if none was
            // given.
            values.Add(PARAM_INTERFERENCE, __interference);
            values.Add(PARAM_JUDGE, __judge);
            ISEventProcessor.QueueEvent(__callback, _ok, values);
        }
    }
}
