using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One form field built from a BSDataFieldDescriptor: a title Text, the value in an InputField
/// (text, numbers, dates, colours) or an ISDropdown (choices), and an error Text shown by
/// setError. Children: "title", the value named by the field's id, "error".
/// </summary>
public class BSFormField : MonoBehaviour
{
	/// <summary>The kind of content asked (the format is refined by the content type).</summary>
	public enum Type { none, StandardText, Name, Int, Date }

	protected BSDataFieldDescriptor __descriptor;
	protected Text __title;
	protected Text __error;
	protected InputField __input;
	protected ISDropdown __dropdown;

	/// <summary>
	/// Builds the field's widgets for the descriptor and shows its default value.
	/// </summary>
	public void init(BSDataFieldDescriptor _descriptor)
	{
		__descriptor = (_descriptor == null) ? new BSDataFieldDescriptor() : _descriptor;

		__title = createChild<Text>("title");
		__title.text = ISLocalization.Localize(__descriptor.title) + (__descriptor.mandatory ? " *" : "");

		if (__descriptor.kind == BSDataFieldDescriptor.Kind.dropdown) {
			__dropdown = createChild<ISDropdown>(__descriptor.id);
			__dropdown.initOptions(__descriptor.options, __descriptor.localizeOptions);
		} else {
			__input = createChild<InputField>(__descriptor.id);
			__input.contentType = __descriptor.contentType;
		}

		__error = createChild<Text>("error");
		__error.text = "";
		__error.gameObject.SetActive(false);

		setValue(__descriptor.defaultValue);
	}

	/// <summary>
	/// A component of that type on a new child GameObject of that name.
	/// </summary>
	protected T createChild<T>(string _name) where T : Component
	{
		GameObject _go = new GameObject(_name);
		_go.transform.SetParent(transform, false);
		return _go.AddComponent<T>();
	}

	public string getId()
	{
		return (__descriptor == null) ? "" : __descriptor.id;
	}

	/// <summary>
	/// The value: the text typed, or the chosen option's key.
	/// </summary>
	public string getValue()
	{
		if (__dropdown != null) {
			return __dropdown.getValue();
		}
		if (__input != null) {
			return (__input.text == null) ? "" : __input.text;
		}
		return "";
	}

	/// <summary>
	/// Shows a value: an option's key, else the text (a date shown as "yyyy-MM-dd" when it
	/// parses).
	/// </summary>
	public void setValue(string _value)
	{
		string _v = (_value == null) ? "" : _value;
		if (__dropdown != null) {
			__dropdown.setValue(_v);
		} else if (__input != null) {
			if (__descriptor.kind == BSDataFieldDescriptor.Kind.date && ISString.IsValidDate(_v)) {
				_v = ISString.DateToString(ISString.ParseDate(_v, default(DateTime)), false, false, false);
			}
			__input.text = _v;
		}
	}

	/// <summary>
	/// Shows the localized error under the field; an empty key hides it.
	/// </summary>
	public void setError(string _locKey)
	{
		if (__error == null) {
			return;
		}
		if (ISString.IsEmpty(_locKey)) {
			__error.text = "";
			__error.gameObject.SetActive(false);
			return;
		}
		__error.text = ISLocalization.Localize(_locKey);
		__error.gameObject.SetActive(true);
	}

	public bool isRequired()
	{
		return __descriptor != null && __descriptor.mandatory;
	}

	/// <summary>
	/// Whether the value fits the field: filled when required; and, when filled, in the format
	/// of its content type / type (e-mail, integer within min/max, decimal, date), or colours of
	/// the palette (a choice is always one of the dropdown's options).
	/// </summary>
	public bool isValid()
	{
		if (__descriptor == null) {
			return true;
		}
		string _v = getValue().Trim();
		if (_v.Length == 0) {
			return !isRequired();
		}
		switch (__descriptor.kind) {
			case BSDataFieldDescriptor.Kind.dropdown:
				return true;
			case BSDataFieldDescriptor.Kind.date:
				return ISString.IsValidDate(_v);
			case BSDataFieldDescriptor.Kind.colorFree:
				return Regex.IsMatch(_v, "^#?([0-9a-fA-F]{6}|[0-9a-fA-F]{8})$") || ISStylesheet.HasColor(_v);
			case BSDataFieldDescriptor.Kind.colorPicker:
				return isInPalette(_v);
			case BSDataFieldDescriptor.Kind.colorList:
				List<string> _colors = ISString.DeserializeList(_v, ',');
				for (int i = 0; i < _colors.Count; i++) {
					if (!isInPalette(_colors[i])) {
						return false;
					}
				}
				return true;
		}

		if (__descriptor.contentType == InputField.ContentType.EmailAddress) {
			return ISString.IsValidEmail(_v);
		}
		if (__descriptor.contentType == InputField.ContentType.DecimalNumber) {
			float _f;
			return float.TryParse(_v.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out _f);
		}
		if (__descriptor.contentType == InputField.ContentType.IntegerNumber || __descriptor.type == Type.Int) {
			int _i;
			if (!int.TryParse(_v, NumberStyles.Integer, CultureInfo.InvariantCulture, out _i)) {
				return false;
			}
			if (__descriptor.min >= 0 && _i < __descriptor.min) {
				return false;
			}
			if (__descriptor.max > 0 && _i > __descriptor.max) {
				return false;
			}
			return true;
		}
		if (__descriptor.type == Type.Date) {
			return ISString.IsValidDate(_v);
		}
		return true;
	}

	/// <summary>
	/// A colour name of the palette (all names when the palette is empty).
	/// </summary>
	protected bool isInPalette(string _color)
	{
		if (ISString.IsEmpty(__descriptor.palette)) {
			return ISStylesheet.HasColor(__descriptor.colorNamePrefix + _color);
		}
		return ISString.DeserializeList(__descriptor.palette, ',').Contains(_color);
	}
}
