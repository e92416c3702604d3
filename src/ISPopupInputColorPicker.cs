using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_colorpicker": one colour among the palette of the field (config);
/// selectOption(name) picks it; the callback gets (ok, colour name).
/// </summary>
public class ISPopupInputColorPicker : ISPopupGeneric
{
	public Text m_options;

	protected Action<bool, string> __callback;
	protected List<string> __colors = new List<string>();
	protected string __selected = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_COLORPICKER;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string>;
		BSDataFieldDescriptor field = getParamField("config");
		m_text.text = getFieldTitle(field);
		m_options = ensureText(m_options, "m_options");
		__colors = ISString.DeserializeList((field != null) ? field.palette : "", ',');
		__selected = getFieldDefault(field);
		refresh();
	}

	protected void refresh()
	{
		string txt = "";
		for (int i = 0; i < __colors.Count; i++)
		{
			txt += (i > 0 ? "\n" : "") + (__colors[i] == __selected ? "> " : "") + __colors[i];
		}
		m_options.text = txt;
	}

	/// <summary>
	/// Picks a colour of the palette (other names are ignored).
	/// </summary>
	public void selectOption(string _color)
	{
		if (_color != null && __colors.Contains(_color))
		{
			__selected = _color;
			refresh();
		}
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __selected);
	}
}
