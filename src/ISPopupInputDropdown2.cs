using System;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_dropdown2": two dropdown fields (config_1, config_2);
/// selectOption / selectOption2 pick their choices; the callback gets (ok, key1, key2).
/// </summary>
public class ISPopupInputDropdown2 : ISPopupGeneric
{
	public Text m_label1;
	public Text m_options1;
	public Text m_label2;
	public Text m_options2;

	protected Action<bool, string, string> __callback;
	protected Dictionary<string, string> __choices1;
	protected Dictionary<string, string> __choices2;
	protected string __selected1 = "";
	protected string __selected2 = "";

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_DROPDOWN2;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool, string, string>;
		BSDataFieldDescriptor field1 = getParamField("config_1");
		BSDataFieldDescriptor field2 = getParamField("config_2");
		m_label1 = ensureText(m_label1, "m_label1");
		m_options1 = ensureText(m_options1, "m_options1");
		m_label2 = ensureText(m_label2, "m_label2");
		m_options2 = ensureText(m_options2, "m_options2");
		m_label1.text = getFieldTitle(field1);
		m_label2.text = getFieldTitle(field2);
		__choices1 = getFieldOptions(field1);
		__choices2 = getFieldOptions(field2);
		__selected1 = getInitialOption(field1);
		__selected2 = getInitialOption(field2);
		refresh();
	}

	protected void refresh()
	{
		m_options1.text = formatOptions(__choices1, __selected1);
		m_options2.text = formatOptions(__choices2, __selected2);
	}

	/// <summary>
	/// Picks a choice of the first dropdown.
	/// </summary>
	public void selectOption(string _key)
	{
		if (_key != null && __choices1.ContainsKey(_key))
		{
			__selected1 = _key;
			refresh();
		}
	}

	/// <summary>
	/// Picks a choice of the second dropdown.
	/// </summary>
	public void selectOption2(string _key)
	{
		if (_key != null && __choices2.ContainsKey(_key))
		{
			__selected2 = _key;
			refresh();
		}
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok, __selected1, __selected2);
	}
}
