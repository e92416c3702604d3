using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup to choose a heat-draw template from the list it is given. The callback gets the chosen
/// template id, or (false, "") when closed.
/// </summary>
public class BSPopupInputTplHeatDraw : ISPopupModule
{
    public const string PARAM_CALLBACK = "callback";
    public const string PARAM_LIST     = "list";

    public Text m_title;
    public Text m_text;

    protected Action<bool, string> __callback;
    protected List<BSOrganizationTplHeatDraw> __list = new List<BSOrganizationTplHeatDraw>();
    protected string __selected = "";

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, string> : null;
        __list = _params.ContainsKey(PARAM_LIST) ? _params[PARAM_LIST] as List<BSOrganizationTplHeatDraw> : null;
        if (__list == null) __list = new List<BSOrganizationTplHeatDraw>();
        // The first template is chosen until another one is selected.
        __selected = (__list.Count > 0) ? __list[0].getId() : "";

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_input_tpl_heatdraw_title", "");
        refresh();
    }

    /// <summary>
    /// Shows one line per template, the chosen one marked with "&gt;".
    /// </summary>
    protected void refresh()
    {
        if (m_text == null) return;
        string txt = "";
        for (int i = 0; i < __list.Count; i++)
        {
            txt += (__list[i].getId() == __selected ? "> " : "  ") + __list[i].getName() + "\n";
        }
        m_text.text = txt;
    }

    /// <summary>
    /// Chooses the template with that id; an unknown id is ignored.
    /// </summary>
    public void selectOption(string _key)
    {
        for (int i = 0; i < __list.Count; i++)
        {
            if (__list[i].getId() == _key)
            {
                __selected = _key;
                refresh();
                return;
            }
        }
    }

    /// <summary>
    /// Without any template there is nothing to choose, so OK answers like a cancel.
    /// </summary>
    public void onBtnOk()
    {
        callCallback(!ISString.IsEmpty(__selected));
    }

    public override void onBtnClose()
    {
        callCallback(false);
    }

    protected void callCallback(bool _ok)
    {
        closePopup();
        ISEventProcessor.QueueEvent(__callback, _ok, _ok ? __selected : "");
    }
}
