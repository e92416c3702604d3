using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to enter one score (0..max), optionally for a run of a rider and with a choice of judge.
/// It returns (ok, judge index, score) through the callback.
/// </summary>
public class BSPopupInputScore : ISPopupModule
{
    public const string PARAM_CALLBACK    = "callback";
    public const string PARAM_LABEL       = "label";
    public const string PARAM_SCORE       = "score";
    public const string PARAM_MAX         = "max";
    public const string PARAM_JUDGE_EDIT  = "judge_edit";
    public const string PARAM_JUDGE_INDEX = "judge_index";
    public const string PARAM_JUDGE_NB    = "judge_nb";
    public const string PARAM_RUN         = "run";
    public const string PARAM_RIDER_NAME  = "rider_name";

    public Text m_title;
    public Text m_value;
    public Text m_judge;

    protected Action<bool, int, float> __callback;
    protected float __score = 0f;
    protected int __max = 10;
    protected bool __judgeEdit = false;
    protected int __judgeIndex = 0;
    protected int __judgeNb = -1;

    /// <summary>
    /// The plain score popup passes a label; the run popup passes the run index and rider name
    /// instead, with the judge fields.
    /// </summary>
    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, int, float> : null;
        __score = _params.ContainsKey(PARAM_SCORE) ? (float)_params[PARAM_SCORE] : 0f;
        __max = _params.ContainsKey(PARAM_MAX) ? (int)_params[PARAM_MAX] : 10;
        __judgeEdit = _params.ContainsKey(PARAM_JUDGE_EDIT) && (int)_params[PARAM_JUDGE_EDIT] == 1;
        __judgeIndex = _params.ContainsKey(PARAM_JUDGE_INDEX) ? (int)_params[PARAM_JUDGE_INDEX] : 0;
        __judgeNb = _params.ContainsKey(PARAM_JUDGE_NB) ? (int)_params[PARAM_JUDGE_NB] : -1;

        string title = "";
        if (_params.ContainsKey(PARAM_LABEL))
        {
            title = ISLocalization.Localize(_params[PARAM_LABEL] as string, "");
        }
        else if (_params.ContainsKey(PARAM_RUN))
        {
            title = FormatRunTitle(_params.ContainsKey(PARAM_RIDER_NAME) ? _params[PARAM_RIDER_NAME] as string : "", (int)_params[PARAM_RUN]);
        }
        if (m_title != null) m_title.text = title;
        refresh();
    }

    /// <summary>
    /// The title of a run's score popup, the run shown one-based, e.g. "Kelly - run 2".
    /// </summary>
    public static string FormatRunTitle(string _rider, int _run)
    {
        string title = ISLocalization.LocalizeAndReplace("popup_input_score_run", (_run + 1).ToString(), "%v");
        return ISString.IsEmpty(_rider) ? title : _rider + " - " + title;
    }

    protected void refresh()
    {
        if (m_value != null) m_value.text = __score.ToString(System.Globalization.CultureInfo.InvariantCulture);
        if (m_judge != null) m_judge.text = __judgeEdit ? ISLocalization.LocalizeAndReplace("popup_input_score_judge", (__judgeIndex + 1).ToString(), "%v") : "";
    }

    /// <summary>
    /// Sets the typed score; text that is not a number, or outside 0..max, is refused.
    /// </summary>
    public void setValue(string _value)
    {
        float score = ISString.ParseFloat(_value, -1f);
        if (score < 0f || score > __max) return;
        __score = score;
        refresh();
    }

    /// <summary>
    /// Picks the judge (zero-based), only when the judge can be edited.
    /// </summary>
    public void setJudge(int _judgeIndex)
    {
        if (!__judgeEdit) return;
        if (_judgeIndex < 0 || (__judgeNb > 0 && _judgeIndex >= __judgeNb)) return;
        __judgeIndex = _judgeIndex;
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
        ISEventProcessor.QueueEvent(__callback, _ok, __judgeIndex, __score);
    }
}
