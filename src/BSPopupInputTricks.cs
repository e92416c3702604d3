using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup composing a list of tricks from the available ones (key → label). The callback gets the
/// final list of trick keys, or (false, null) when closed.
/// </summary>
public class BSPopupInputTricks : ISPopupModule
{
    public const string PARAM_CALLBACK  = "callback";
    public const string PARAM_AVAILABLE = "available";
    public const string PARAM_FINAL     = "final";

    public Text m_title;
    public Text m_text;

    protected Action<bool, List<string>> __callback;
    protected Dictionary<string, string> __available = new Dictionary<string, string>();
    protected List<string> __final = new List<string>();

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, List<string>> : null;
        __available = _params.ContainsKey(PARAM_AVAILABLE) ? _params[PARAM_AVAILABLE] as Dictionary<string, string> : null;
        if (__available == null) __available = new Dictionary<string, string>();
        // A copy, so that a cancel leaves the caller's list as it was.
        List<string> final = _params.ContainsKey(PARAM_FINAL) ? _params[PARAM_FINAL] as List<string> : null;
        __final = (final != null) ? new List<string>(final) : new List<string>();

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_input_tricks_title", "");
        refresh();
    }

    protected void refresh()
    {
        if (m_text == null) return;
        string txt = "";
        for (int i = 0; i < __final.Count; i++)
        {
            txt += (__available.ContainsKey(__final[i]) ? __available[__final[i]] : __final[i]) + "\n";
        }
        m_text.text = txt;
    }

    /// <summary>
    /// Appends an available trick; an unknown key is ignored.
    /// </summary>
    public void addTrick(string _key)
    {
        if (!__available.ContainsKey(_key)) return;
        __final.Add(_key);
        refresh();
    }

    public void removeTrick(int _index)
    {
        if (_index < 0 || _index >= __final.Count) return;
        __final.RemoveAt(_index);
        refresh();
    }

    public void onBtnOk()
    {
        closePopup();
        ISEventProcessor.QueueEvent(__callback, true, new List<string>(__final));
    }

    public override void onBtnClose()
    {
        closePopup();
        ISEventProcessor.QueueEvent<List<string>>(__callback, false, null);
    }
}
