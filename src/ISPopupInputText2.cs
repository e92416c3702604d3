/*
 * Collects two free texts in a popup and passes both to the caller's callback. initContent reads
 * the callback, shows the "lbl" param localized as the heading (empty when lbl is empty), makes
 * sure the four Text components exist, shows both field titles and seeds each value from its
 * field's default through setValue and setValue2. answer closes the popup first, then queues the
 * callback with the two current texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_text2": two text fields (config_1, config_2) under an optional
/// label (lbl); setValue / setValue2 type into them; the callback gets (ok, value1, value2).
/// </summary>
public class ISPopupInputText2 : ISPopupGeneric
{
	public Text m_label1;
	public Text m_value1;
	public Text m_label2;
	public Text m_value2;

	protected Action<bool, string, string> __callback;
	protected string __value1 = "";
	protected string __value2 = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_TEXT2;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string, string>;
		string lbl = getParamString("lbl");
		m_text.text = (lbl != "") ? ISLocalization.Localize(lbl) : "";
		BSDataFieldDescriptor field1 = getParamField("config_1");
		BSDataFieldDescriptor field2 = getParamField("config_2");
		m_label1 = ensureText(m_label1, "m_label1");
		m_value1 = ensureText(m_value1, "m_value1");
		m_label2 = ensureText(m_label2, "m_label2");
		m_value2 = ensureText(m_value2, "m_value2");
		m_label1.text = getFieldTitle(field1);
		m_label2.text = getFieldTitle(field2);
		setValue(getFieldDefault(field1));
		setValue2(getFieldDefault(field2));
	}

	public void setValue(string _value)
	{
		// A null value is stored as "", so the callback gets "" rather than null for either text.
		__value1 = (_value != null) ? _value : "";
		m_value1.text = __value1;
	}

	public void setValue2(string _value)
	{
		__value2 = (_value != null) ? _value : "";
		m_value2.text = __value2;
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __value1, __value2);
	}
}
