using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_colorpicker_free": any colour ("#RRGGBB" or a name) for the field (config);
/// setValue types it; the callback gets (ok, value).
/// </summary>
public class ISPopupInputColorPickerFree : ISPopupGeneric
{
	public Text m_value;

	protected Action<bool, string> __callback;
	protected string __value = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_COLORPICKERFREE;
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

	public override void onBtnOk()
	{
		answer(true);
	}

	public override void onBtnCancel()
	{
		answer(false);
	}

	protected void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __value);
	}
}
