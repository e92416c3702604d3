/*
 * Builds a single text from a heat's duration followed by each participant's name and workout
 * final. It does this once, in init, and nothing updates it afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup showing the workout information of a heat: its duration and each participant's final.
/// </summary>
public class BSPopupWorkoutInfo : ISPopupModule
{
    public const string PARAM_HEAT     = "heat";

    public Text m_title;
    public Text m_text;

    protected BSEventMgtHeat __heat;

    protected override void init(Dictionary<string, object> _params)
    {
        __heat = _params.ContainsKey(PARAM_HEAT) ? _params[PARAM_HEAT] as BSEventMgtHeat : null;
        if (m_title != null) m_title.text = (__heat != null) ? __heat.getName() : "";
        // Without a text widget or a heat, only the title is set.
        if (m_text == null || __heat == null) return;
        string txt = ISLocalization.Localize("popup_workout_info_duration") + " " + __heat.getDuration().ToString();
        List<BSEventMgtHeatParticipant> riders = __heat.getParticipants();
        // Each participant appends "; name: final", so two riders give "duration; A: x; B: y".
        for (int i = 0; i < riders.Count; i++) txt += "; " + riders[i].getName(false, false) + ": " + riders[i].getWorkoutFinal();
        m_text.text = txt;
    }
}
