using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_text": one text field (config) shown with its title and value;
/// setValue types into it; the callback gets (ok, value).
/// </summary>
public class ISPopupInputText : ISPopupGeneric
{
	public Text m_value;

	protected Action<bool, string> __callback;
	protected string __value = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_TEXT;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string>;
		BSDataFieldDescriptor field = getParamField("config");
		m_text.text = getFieldTitle(field);
		m_value = ensureText(m_value, "m_value");
		setValue(getFieldDefault(field));
	}

	public void setValue(string _value)
	{
		__value = (_value != null) ? _value : "";
		m_value.text = __value;
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __value);
	}
}
