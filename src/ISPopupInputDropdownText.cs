/*
 * Collects one keyed choice and one free text in a popup, then hands both to the caller's
 * callback. initContent reads the callback and two field descriptors from the params, makes sure
 * the four Text components exist, shows the field titles, loads the first field's options and
 * initial choice, and seeds the text from the second field's default. selectOption and setValue
 * update the stored answer and its display; answer closes the popup before it queues the callback
 * with the current key and text.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_dropdown_text": a dropdown field (config_1) and a text field
/// (config_2); selectOption picks the choice, setValue types the text; the callback gets
/// (ok, key, text).
/// </summary>
public class ISPopupInputDropdownText : ISPopupGeneric
{
	public Text m_label1;
	public Text m_options;
	public Text m_label2;
	public Text m_value;

	protected Action<bool, string, string> __callback;
	protected Dictionary<string, string> __choices;
	protected string __selected = "";
	protected string __value = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_DROPDOWN_TEXT;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string, string>;
		BSDataFieldDescriptor field1 = getParamField("config_1");
		BSDataFieldDescriptor field2 = getParamField("config_2");
		m_label1 = ensureText(m_label1, "m_label1");
		m_options = ensureText(m_options, "m_options");
		m_label2 = ensureText(m_label2, "m_label2");
		m_value = ensureText(m_value, "m_value");
		m_label1.text = getFieldTitle(field1);
		m_label2.text = getFieldTitle(field2);
		__choices = getFieldOptions(field1);
		__selected = getInitialOption(field1);
		m_options.text = formatOptions(__choices, __selected);
		setValue(getFieldDefault(field2));
	}

	public void selectOption(string _key)
	{
		// A null key, or one not among the choices, is ignored and leaves both the stored choice
		// and the displayed options unchanged.
		if (_key != null && __choices.ContainsKey(_key))
		{
			__selected = _key;
			m_options.text = formatOptions(__choices, __selected);
		}
	}

	public void setValue(string _value)
	{
		__value = (_value != null) ? _value : "";
		m_value.text = __value;
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __selected, __value);
	}
}
