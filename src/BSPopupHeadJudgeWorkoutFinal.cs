/*
 * Holds a workout's final repetitions, time and tie-break time, starting from the values passed in
 * and changed by the setters, each of which redraws the summary line. OK and close both go through
 * callCallback, which closes the popup and then queues the callback with the values held at that
 * moment.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to enter the final result of a workout: repetitions, time and tie-break time. The
/// callback gets (ok, reps, time, tie-break time).
/// </summary>
public class BSPopupHeadJudgeWorkoutFinal : ISPopupModule
{
    public const string PARAM_CALLBACK              = "callback";
    public const string PARAM_VALUE_REPS            = "value_reps";
    public const string PARAM_VALUE_TIME            = "value_time";
    public const string PARAM_VALUE_TIME_TIEBREAKER = "value_time_tiebreaker";

    public Text m_title;
    public Text m_value;

    protected Action<bool, int, float, float> __callback;
    protected int __reps = 0;
    protected float __time = 0f;
    protected float __timeTieBreaker = 0f;

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, int, float, float> : null;
        // These are direct unboxing casts: reps must be passed as a boxed int and the times as
        // boxed floats, or an InvalidCastException is thrown.
        __reps = _params.ContainsKey(PARAM_VALUE_REPS) ? (int)_params[PARAM_VALUE_REPS] : 0;
        __time = _params.ContainsKey(PARAM_VALUE_TIME) ? (float)_params[PARAM_VALUE_TIME] : 0f;
        __timeTieBreaker = _params.ContainsKey(PARAM_VALUE_TIME_TIEBREAKER) ? (float)_params[PARAM_VALUE_TIME_TIEBREAKER] : 0f;

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_input_workout_final_title", "");
        refresh();
    }

    protected void refresh()
    {
        // Without a value field nothing is drawn, but the values are still kept for the callback.
        if (m_value == null) return;
        System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
        // The invariant culture keeps a dot as decimal mark, e.g. reps 12, time 95.5, tie-break 0
        // gives "12 / 95.5 / 0".
        m_value.text = __reps.ToString() + " / " + __time.ToString(inv) + " / " + __timeTieBreaker.ToString(inv);
    }

    public void setReps(int _reps)
    {
        __reps = _reps;
        refresh();
    }

    public void setTime(float _time)
    {
        __time = _time;
        refresh();
    }

    public void setTimeTieBreaker(float _time)
    {
        __timeTieBreaker = _time;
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
        // With no callback, closing the popup is all that happens.
        if (__callback != null)
        {
            // The callback and values are copied into locals so the queued delegate uses what was
            // held at the click, not fields changed before it runs.
            Action<bool, int, float, float> callback = __callback;
            int reps = __reps;
            float time = __time;
            float timeTieBreaker = __timeTieBreaker;
            ISEventProcessor.QueueEvent(delegate() { callback(_ok, reps, time, timeTieBreaker); });
        }
    }
}
