using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_dropdown": the choices of one dropdown field (config) listed
/// "key: label"; selectOption(key) picks one (and answers at once when autoclose_click); the
/// callback gets (ok, selected key).
/// </summary>
public class ISPopupInputDropdown : ISPopupGeneric
{
	public Text m_options;

	protected Action<bool, string> __callback;
	protected Dictionary<string, string> __choices;
	protected string __selected = "";
	protected bool __autoClose = false;

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_DROPDOWN;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string>;
		__autoClose = getParamBool("autoclose_click", false);
		BSDataFieldDescriptor field = getParamField("config");
		m_text.text = getFieldTitle(field);
		m_options = ensureText(m_options, "m_options");
		__choices = getFieldOptions(field);
		__selected = getInitialOption(field);
		m_options.text = formatOptions(__choices, __selected);
	}

	/// <summary>
	/// Picks the choice of that key (unknown keys are ignored).
	/// </summary>
	public void selectOption(string _key)
	{
		if (_key == null || !__choices.ContainsKey(_key))
		{
			UnityEngine.Debug.LogWarning("[Popup] No option " + _key);
			return;
		}
		__selected = _key;
		m_options.text = formatOptions(__choices, __selected);
		if (__autoClose)
		{
			answer(true);
		}
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __selected);
	}
}
