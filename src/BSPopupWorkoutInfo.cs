using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup showing the workout information of a heat.
/// </summary>
public class BSPopupWorkoutInfo : ISPopupModule
{
    public const string PARAM_HEAT     = "heat";
    public const string PARAM_ID_EVENT = "id_event";

    public Text m_title;

    protected BSEventMgtHeat __heat;
    protected string __idEvent = "";

    public override string getName()
    {
        return "";
    }

    protected override void init(Dictionary<string, object> _params)
    {
        __heat = _params.ContainsKey(PARAM_HEAT) ? _params[PARAM_HEAT] as BSEventMgtHeat : null;
        __idEvent = _params.ContainsKey(PARAM_ID_EVENT) ? _params[PARAM_ID_EVENT] as string : "";
        if (m_title != null) m_title.text = (__heat != null) ? __heat.getName() : "";
    }

    public override void onBtnClose()
    {
        closePopup();
    }

    protected override void closePopup()
    {
        hide();
    }
}
