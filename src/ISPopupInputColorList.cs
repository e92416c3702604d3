using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_colorlist": a list of colours (config: default = the current
/// comma-separated names, palette = the names offered); setValue types the whole list; the
/// callback gets (ok, comma-separated names).
/// </summary>
public class ISPopupInputColorList : ISPopupGeneric
{
	public Text m_palette;
	public Text m_value;

	protected Action<bool, string> __callback;
	protected string __value = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_COLORLIST;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string>;
		BSDataFieldDescriptor field = getParamField("config");
		m_text.text = getFieldTitle(field);
		m_palette = ensureText(m_palette, "m_palette");
		m_value = ensureText(m_value, "m_value");
		m_palette.text = (field != null) ? field.palette : "";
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
