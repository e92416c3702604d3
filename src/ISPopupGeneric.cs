using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the generic popups opened by name (openPopup): the title and the text shown in Text
/// components, the user actions onBtnOk / onBtnCancel / onBtnClose (the close button does nothing
/// when the popup was opened with can_close false). A popup closes itself before it queues its
/// callback.
/// </summary>
public abstract class ISPopupGeneric : ISPopupModule
{
	public Text m_title;
	public Text m_text;

	protected bool __canClose = true;

	protected override void init(Dictionary<string, object> _params)
	{
		__canClose = getParamBool("can_close", true);
		m_title = ensureText(m_title, "m_title");
		m_text = ensureText(m_text, "m_text");
		m_title.text = ISLocalization.Localize(getParamString("title"));
		m_text.text = "";
		initContent();
	}

	/// <summary>
	/// Fills the popup's own part from __params.
	/// </summary>
	protected abstract void initContent();

	public virtual void onBtnOk()
	{
		answer(true);
	}

	public virtual void onBtnCancel()
	{
		answer(false);
	}

	/// <summary>
	/// Closes the popup, then queues the callback with the answer (true for Ok) and the values.
	/// </summary>
	protected abstract void answer(bool _ok);

	public override void onBtnClose()
	{
		if (!__canClose)
		{
			return;
		}
		onBtnCancel();
	}

	//--------------------------------------------------------------------------
	// Helpers
	//--------------------------------------------------------------------------

	protected object getParam(string _key)
	{
		object value = null;
		if (__params != null)
		{
			__params.TryGetValue(_key, out value);
		}
		return value;
	}

	protected string getParamString(string _key)
	{
		string value = getParam(_key) as string;
		return (value != null) ? value : "";
	}

	protected bool getParamBool(string _key, bool _default)
	{
		object value = getParam(_key);
		if (value is bool)
		{
			return (bool)value;
		}
		return _default;
	}

	protected BSDataFieldDescriptor getParamField(string _key)
	{
		return getParam(_key) as BSDataFieldDescriptor;
	}

	/// <summary>
	/// The given text, or a new one on a child object named _name.
	/// </summary>
	protected Text ensureText(Text _txt, string _name)
	{
		if (_txt == null)
		{
			GameObject go = new GameObject(_name);
			_txt = go.AddComponent<Text>();
			go.transform.SetParent(transform, false);
		}
		return _txt;
	}

	/// <summary>
	/// The field's title, localized.
	/// </summary>
	protected string getFieldTitle(BSDataFieldDescriptor _field)
	{
		return (_field == null) ? "" : ISLocalization.Localize(_field.title);
	}

	protected string getFieldDefault(BSDataFieldDescriptor _field)
	{
		if (_field == null || _field.defaultValue == null)
		{
			return "";
		}
		return _field.defaultValue;
	}

	/// <summary>
	/// The choices of a dropdown field (key → label), never null.
	/// </summary>
	protected Dictionary<string, string> getFieldOptions(BSDataFieldDescriptor _field)
	{
		if (_field == null || _field.options == null)
		{
			return new Dictionary<string, string>();
		}
		return _field.options;
	}

	/// <summary>
	/// The key first selected in a dropdown: the field's default when it is a choice, else the
	/// first choice ("" when there is none).
	/// </summary>
	protected string getInitialOption(BSDataFieldDescriptor _field)
	{
		Dictionary<string, string> options = getFieldOptions(_field);
		string def = getFieldDefault(_field);
		if (options.ContainsKey(def))
		{
			return def;
		}
		foreach (KeyValuePair<string, string> pair in options)
		{
			return pair.Key;
		}
		return "";
	}

	/// <summary>
	/// The choices one a line, "key: label", the selected one marked with "> ".
	/// </summary>
	protected string formatOptions(Dictionary<string, string> _options, string _selected)
	{
		string txt = "";
		foreach (KeyValuePair<string, string> pair in _options)
		{
			if (txt != "")
			{
				txt += "\n";
			}
			txt += (pair.Key == _selected ? "> " : "") + pair.Key + ": " + ISLocalization.Localize(pair.Value);
		}
		return txt;
	}
}
