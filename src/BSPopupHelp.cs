/*
 * Joins the question and answer pairs passed under "questions" into one localized text, shown
 * under a localized title.
 */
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

    public Text m_title;
    public Text m_text;

    protected List<BSAppDataHelpQuestion> __questions = new List<BSAppDataHelpQuestion>();

    protected override void init(Dictionary<string, object> _params)
    {
        __questions = _params.ContainsKey(PARAM_QUESTIONS) ? _params[PARAM_QUESTIONS] as List<BSAppDataHelpQuestion> : null;
        // A missing or wrongly typed list becomes an empty one, leaving the text empty.
        if (__questions == null) __questions = new List<BSAppDataHelpQuestion>();
        string text = "";
        for (int i = 0; i < __questions.Count; i++)
        {
            // Each question is followed by its answer, one per line, so two questions give four
            // lines.
            text += ISLocalization.Localize(__questions[i].getQuestion(), "") + "\n" + ISLocalization.Localize(__questions[i].getAnswer(), "") + "\n";
        }
        if (m_title != null) m_title.text = ISLocalization.Localize("popup_help_title", "");
        if (m_text != null) m_text.text = text;
    }
}
