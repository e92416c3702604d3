using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Help popup of the current screen: its questions come from the app (getQuestionsForPage).
/// </summary>
public class BSPopupHelp : ISPopupModule
{
    public const string PARAM_QUESTIONS = "questions";
    public const string PARAM_SCREEN    = "screen";

    public Text m_title;
    public Text m_text;

    protected List<BSAppDataHelpQuestion> __questions = new List<BSAppDataHelpQuestion>();

    public override string getName()
    {
        return "";
    }

    protected override void init(Dictionary<string, object> _params)
    {
        __questions = _params.ContainsKey(PARAM_QUESTIONS) ? _params[PARAM_QUESTIONS] as List<BSAppDataHelpQuestion> : null;
        if (__questions == null) __questions = new List<BSAppDataHelpQuestion>();
        string screen = _params.ContainsKey(PARAM_SCREEN) ? _params[PARAM_SCREEN] as string : "";

        if (m_title != null) m_title.text = ISLocalization.Localize("popup_help_title", "");
        // The help texts of a screen are keyed by its code.
        if (m_text != null) m_text.text = ISLocalization.Localize("help_" + screen, "");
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
