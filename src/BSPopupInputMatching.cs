using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Popup matching each imported column (label and sample info) to one of the options (keys). The
/// callback gets one option key per column, in column order.
/// </summary>
public class BSPopupInputMatching : ISPopupModule
{
    public const string PARAM_CALLBACK   = "callback";
    public const string PARAM_MAIN_LABEL = "main_label";
    public const string PARAM_LABELS     = "labels";
    public const string PARAM_INFOS      = "infos";
    public const string PARAM_OPTIONS    = "options";
    public const string PARAM_DEFAULT    = "default";

    public Text m_title;
    public Text m_text;

    protected Action<bool, List<string>> __callback;
    protected List<string> __labels = new List<string>();
    protected List<string> __infos = new List<string>();
    protected Dictionary<string, string> __options = new Dictionary<string, string>();
    protected List<string> __values = new List<string>();

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params.ContainsKey(PARAM_CALLBACK) ? _params[PARAM_CALLBACK] as Action<bool, List<string>> : null;
        __labels = _params.ContainsKey(PARAM_LABELS) ? _params[PARAM_LABELS] as List<string> : null;
        if (__labels == null) __labels = new List<string>();
        __infos = _params.ContainsKey(PARAM_INFOS) ? _params[PARAM_INFOS] as List<string> : null;
        if (__infos == null) __infos = new List<string>();
        __options = _params.ContainsKey(PARAM_OPTIONS) ? _params[PARAM_OPTIONS] as Dictionary<string, string> : null;
        if (__options == null) __options = new Dictionary<string, string>();
        List<string> defaults = _params.ContainsKey(PARAM_DEFAULT) ? _params[PARAM_DEFAULT] as List<string> : null;

        // One value per column: the default when it is a known option, else the first option.
        string first = "";
        foreach (string key in __options.Keys) { first = key; break; }
        __values = new List<string>();
        for (int i = 0; i < __labels.Count; i++)
        {
            string value = (defaults != null && i < defaults.Count) ? defaults[i] : null;
            __values.Add((value != null && __options.ContainsKey(value)) ? value : first);
        }

        string mainLabel = _params.ContainsKey(PARAM_MAIN_LABEL) ? _params[PARAM_MAIN_LABEL] as string : "";
        if (m_title != null) m_title.text = ISLocalization.Localize(mainLabel, "");
        refresh();
    }

    /// <summary>
    /// One line per column: "label (info): option".
    /// </summary>
    protected void refresh()
    {
        if (m_text == null) return;
        string txt = "";
        for (int i = 0; i < __labels.Count; i++)
        {
            string info = (i < __infos.Count && !ISString.IsEmpty(__infos[i])) ? " (" + __infos[i] + ")" : "";
            txt += __labels[i] + info + ": " + (__options.ContainsKey(__values[i]) ? __options[__values[i]] : "") + "\n";
        }
        m_text.text = txt;
    }

    /// <summary>
    /// Matches the column at _index to the option _key; an unknown column or key is ignored.
    /// </summary>
    public void setValue(int _index, string _key)
    {
        if (_index < 0 || _index >= __values.Count || !__options.ContainsKey(_key)) return;
        __values[_index] = _key;
        refresh();
    }

    public void onBtnOk()
    {
        closePopup();
        ISEventProcessor.QueueEvent(__callback, true, new List<string>(__values));
    }

    public override void onBtnClose()
    {
        closePopup();
        ISEventProcessor.QueueEvent<List<string>>(__callback, false, null);
    }
}
