using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to score a run made of tricks under the division's judging rules. It returns the run
/// through the callback, or (false, null) when closed.
/// </summary>
public class BSPopupInputTricksScore : ISPopupModule
{
    public const string PARAM_CALLBACK    = "callback";
    public const string PARAM_RUN_OBJECT  = "run_object";
    public const string PARAM_RUN         = "run";
    public const string PARAM_RIDER_NAME  = "rider_name";

    public Text m_title;

    protected Action<bool, BSEventMgtHeatRun> __callback;
    protected BSEventMgtHeatRun __run;

    public override string getName()
    {
        return "";
    }

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, BSEventMgtHeatRun> : null;
        __run = _params.ContainsKey(PARAM_RUN_OBJECT) ? _params[PARAM_RUN_OBJECT] as BSEventMgtHeatRun : null;

        string rider = _params.ContainsKey(PARAM_RIDER_NAME) ? _params[PARAM_RIDER_NAME] as string : "";
        int run = _params.ContainsKey(PARAM_RUN) ? (int)_params[PARAM_RUN] : 0;
        string title = ISLocalization.LocalizeAndReplace("popup_input_score_run", (run + 1).ToString(), "%v");
        if (!ISString.IsEmpty(rider)) title = rider + " - " + title;
        if (m_title != null) m_title.text = title;
    }

    public void onBtnOk()
    {
        closePopup();
        if (__callback != null)
        {
            ISEventProcessor.QueueEvent<BSEventMgtHeatRun>(__callback, true, __run);
        }
    }

    public override void onBtnClose()
    {
        closePopup();
        if (__callback != null)
        {
            ISEventProcessor.QueueEvent<BSEventMgtHeatRun>(__callback, false, null);
        }
    }

    protected override void closePopup()
    {
        hide();
    }
}
