/*
 * Shows a popup of head-judge settings whose controls are filled from the caller's params in
 * `init`. On close or OK, the controls' current values are read back into a new dictionary under
 * the same keys and passed to the queued callback. `init` unboxes each value directly, so every
 * key below must be present with the exact type: bools for the toggles, ints for the print copies
 * and display name, and a float for the spread.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityEngine.Video;
using UnityEngine.UI;

public class BSPopupHeadJudgeConfig : ISPopupModule
{
    public const string PARAM_CALLBACK        = "callback";

    public const string PARAM_AUTO_VALIDATION = "auto_validation";
    public const string PARAM_AUTO_PRINT      = "auto_print";
    public const string PARAM_PRINT_COPIES    = "print_copies";
    public const string PARAM_AUTO_START_NEXT = "auto_start_next";

    public const string PARAM_SPREAD          = "spread";
    public const string PARAM_DISPLAY_NAME    = "display_name";
    public const string PARAM_HIDE_NAME       = "hide_name";
    public const string PARAM_PLAY_HORN       = "play_horn";

    public Toggle     m_autoValidation;
    public Toggle     m_autoStartNext;

    public Toggle     m_autoPrint;
    public ISDropdown m_nbPrintCopies;

    public ISInputText m_spread;
    public ISDropdown  m_displayName;
    public Toggle      m_hideName;
    public Toggle      m_playHorn;

    protected Action<bool, Dictionary<string, object>> __callback;

    public override string getName()
    {
        return "";
    }

    protected override void init(Dictionary<string, object> _params)
    {
        __callback = _params[PARAM_CALLBACK] as Action<bool, Dictionary<string, object>>;

        // base
        m_autoValidation.isOn = (bool)_params[PARAM_AUTO_VALIDATION];
        m_autoStartNext.isOn = (bool)_params[PARAM_AUTO_START_NEXT];

        // print
        m_autoPrint.isOn = (bool)_params[PARAM_AUTO_PRINT];
        // The copies dropdown holds the interval 1 to 8. The incoming count is selected by its
        // string form.
        m_nbPrintCopies.initOptionsForInterval(1, 8);
        m_nbPrintCopies.setValue(((int)_params[PARAM_PRINT_COPIES]).ToString());

        // spread
        m_spread.setValue(((float)_params[PARAM_SPREAD]).ToString(), false);

        Dictionary<string, string> optionsDisplayname = new Dictionary<string, string>();
        // Dropdown keys are the enum values as strings, matching how `PARAM_DISPLAY_NAME` is
        // converted in and parsed back out.
        optionsDisplayname.Add(((int)BSPlayConfiguration.DisplayNameType.Abbreviation).ToString(), ISLocalization.Localize("common_display_name_type_abbr"));
        optionsDisplayname.Add(((int)BSPlayConfiguration.DisplayNameType.FirstName).ToString(), ISLocalization.Localize("common_display_name_type_full"));
        m_displayName.initOptions(optionsDisplayname, false);
        m_displayName.setValue(((int)_params[PARAM_DISPLAY_NAME]).ToString());
        m_hideName.isOn = (bool)_params[PARAM_HIDE_NAME];

        m_playHorn.isOn = (bool)_params[PARAM_PLAY_HORN];
    }

    public override void onBtnClose()
    {
        callCallback(false);
    }

    public void onBtnOk()
    {
        callCallback(true);        
    }

    /// <summary>
    /// The popup is hidden first. The dictionary is built from the controls on both OK and cancel,
    /// so the caller gets current values either way and must check the flag.
    /// </summary>
    protected void callCallback(bool _ok)
    {
        closePopup();

        if (__callback != null)
        {
            Dictionary<string, object> newParams = new Dictionary<string, object>();
            newParams.Add(PARAM_AUTO_VALIDATION, m_autoValidation.isOn);
            newParams.Add(PARAM_AUTO_START_NEXT, m_autoStartNext.isOn);

            newParams.Add(PARAM_AUTO_PRINT, m_autoPrint.isOn);
            newParams.Add(PARAM_PRINT_COPIES, ISString.ParseInt(m_nbPrintCopies.getValue()));

            // Text that does not parse gives a spread of 0 and an unparsable display name gives
            // Abbreviation. The copies value is parsed without an explicit fallback.
            newParams.Add(PARAM_SPREAD, ISString.ParseFloat(m_spread.getValue(), 0f));
            newParams.Add(PARAM_DISPLAY_NAME, ISString.ParseInt(m_displayName.getValue(), (int)BSPlayConfiguration.DisplayNameType.Abbreviation));
            newParams.Add(PARAM_HIDE_NAME, m_hideName.isOn);
            newParams.Add(PARAM_PLAY_HORN, m_playHorn.isOn);

            // actual call back
            ISEventProcessor.QueueEvent(__callback, _ok, newParams);
        }
    }

    protected override void closePopup()
    {
        hide();
    }

}
