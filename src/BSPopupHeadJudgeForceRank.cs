using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup where the head judge forces the ranks of a heat's participants. It returns (ok, ranks)
/// through the callback, one rank per participant in heat order, or (false, null) when closed.
/// </summary>
public class BSPopupHeadJudgeForceRank : ISPopupModule
{
    public const string PARAM_CALLBACK = "callback";
    public const string PARAM_HEAT     = "heat";

    public Text m_title;
    public Text m_value;

    protected Action<bool, int[]> __callback;
    protected int[] __ranks = new int[0];

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, int[]> : null;
        BSEventMgtHeat heat = _params.ContainsKey(PARAM_HEAT) ? _params[PARAM_HEAT] as BSEventMgtHeat : null;
        __ranks = new int[0];

        if (m_title != null) m_title.text = (heat != null) ? heat.getName() : "";
        if (m_value != null) m_value.text = "";
    }

    /// <summary>
    /// The forced ranks as a comma-separated list, e.g. "2,1,3".
    /// </summary>
    public void setValue(string _ranks)
    {
        __ranks = ISString.DeserializeListToInt(_ranks).ToArray();
        if (m_value != null) m_value.text = _ranks;
    }

    public void onBtnOk()
    {
        closePopup();
        ISEventProcessor.QueueEvent(__callback, true, __ranks);
    }

    public override void onBtnClose()
    {
        closePopup();
        ISEventProcessor.QueueEvent<int[]>(__callback, false, null);
    }
}
