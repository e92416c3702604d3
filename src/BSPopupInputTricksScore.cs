using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to score a run made of tricks under the division's judging rules: the judge's score
/// (setValue) and the run's tricks, picked from the rules' tricks (onBtnTricks). It returns the run
/// through the callback, or (false, null) when closed.
/// </summary>
public class BSPopupInputTricksScore : ISPopupModule
{
    public const string PARAM_CALLBACK    = "callback";
    public const string PARAM_RUN_OBJECT  = "run_object";
    public const string PARAM_RUN         = "run";
    public const string PARAM_RIDER_NAME  = "rider_name";

    public const string PARAM_JUDGE_INDEX = "judge_index";
    public const string PARAM_RULES       = "rules";

    public Text m_title;
    public Text m_value;

    protected Action<bool, BSEventMgtHeatRun> __callback;
    protected BSEventMgtHeatRun __run;
    protected int __judgeIndex = 0;
    protected BSEventMgtScoringRules_judging __rules;

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, BSEventMgtHeatRun> : null;
        __run = _params.ContainsKey(PARAM_RUN_OBJECT) ? _params[PARAM_RUN_OBJECT] as BSEventMgtHeatRun : null;

        string rider = _params.ContainsKey(PARAM_RIDER_NAME) ? _params[PARAM_RIDER_NAME] as string : "";
        int run = _params.ContainsKey(PARAM_RUN) ? (int)_params[PARAM_RUN] : 0;
        if (m_title != null) m_title.text = BSPopupInputScore.FormatRunTitle(rider, run);
        __judgeIndex = _params.ContainsKey(PARAM_JUDGE_INDEX) ? (int)_params[PARAM_JUDGE_INDEX] : 0;
        __rules = _params.ContainsKey(PARAM_RULES) ? _params[PARAM_RULES] as BSEventMgtScoringRules_judging : null;
        refresh();
    }

    protected void refresh()
    {
        if (m_value == null || __run == null) return;
        float score = __run.getJudgeScore(__judgeIndex);
        m_value.text = (score < 0f ? "-" : score.ToString(System.Globalization.CultureInfo.InvariantCulture)) + " " + string.Join("+", __run.getTricks().ToArray());
    }

    /// <summary>
    /// The judge's score of the run; text that is not a number, or outside 0..10, is refused.
    /// </summary>
    public void setValue(string _value)
    {
        float score = ISString.ParseFloat(_value, -1f);
        if (__run == null || score < 0f || score > 10f) return;
        __run.setJudgeScore(__judgeIndex, score);
        refresh();
    }

    /// <summary>
    /// Picks the run's tricks from the rules' tricks.
    /// </summary>
    public void onBtnTricks()
    {
        if (__run == null) return;
        gameObject.SetActive(false);
        BSAdminAppUI.GetInstance().popupInputTricks(__rules != null ? __rules.getTricks() : new Dictionary<string, string>(), __run.getTricks(), delegate(bool _ok, List<string> _tricks)
        {
            gameObject.SetActive(true);
            if (_ok) __run.setTricks(_tricks);
            refresh();
        });
    }

    public void onBtnOk()
    {
        closePopup();
        ISEventProcessor.QueueEvent<BSEventMgtHeatRun>(__callback, true, __run);
    }

    public override void onBtnClose()
    {
        closePopup();
        ISEventProcessor.QueueEvent<BSEventMgtHeatRun>(__callback, false, null);
    }
}
