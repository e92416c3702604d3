using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Description of one form field (plain data): what it asks, how it is entered and checked, and
/// its default. Built by the static factories, one per kind of field.
/// </summary>
public class BSDataFieldDescriptor
{
	/// <summary>The widget that holds the value.</summary>
	public enum Kind { text, dropdown, date, colorFree, colorList, colorPicker }

	public string id = "";
	/// <summary>Localization key of the field's title.</summary>
	public string title = "";
	public Kind kind = Kind.text;
	public BSFormField.Type type = BSFormField.Type.none;
	public InputField.ContentType contentType = InputField.ContentType.Standard;
	/// <summary>Dropdown options, key to label, in order.</summary>
	public Dictionary<string, string> options;
	public bool localizeOptions = true;
	public string defaultValue = "";
	public bool mandatory = false;
	/// <summary>Integer bounds: min applies when &gt;= 0, max when &gt; 0.</summary>
	public int min = -1;
	public int max = -1;
	/// <summary>Colour fields: comma-separated colour names offered, and the prefix of their
	/// names in the stylesheet ("jersey_").</summary>
	public string palette = "";
	public string colorNamePrefix = "";

	/// <summary>
	/// A text field; _contentType sets the format checked (e-mail, integer, decimal …). The form
	/// field shows no placeholder and takes no focus, so _placeholder and _focus are not kept.
	/// </summary>
	public static BSDataFieldDescriptor CreateText(string _id, string _title, string _placeholder, BSFormField.Type _type, InputField.ContentType _contentType, bool _mandatory, string _default, bool _focus = false)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.text, _mandatory, _default);
		_d.type = _type;
		_d.contentType = _contentType;
		return _d;
	}

	/// <summary>
	/// An integer field between _min and _max (a negative _min, or a _max &lt;= 0, sets no bound).
	/// The form field shows no placeholder and takes no focus, so _placeholder and _focus are not kept.
	/// </summary>
	public static BSDataFieldDescriptor CreateInt(string _id, string _title, string _placeholder, bool _mandatory, int _default, bool _focus, int _min, int _max)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.text, _mandatory, _default.ToString());
		_d.type = BSFormField.Type.Int;
		_d.contentType = InputField.ContentType.IntegerNumber;
		_d.min = _min;
		_d.max = _max;
		return _d;
	}

	/// <summary>
	/// A choice among the options (key to label); the value is the chosen key. The form field
	/// takes no focus, so _focus is not kept.
	/// </summary>
	public static BSDataFieldDescriptor CreateDropdown(string _id, string _title, Dictionary<string, string> _options, bool _mandatory, string _default, bool _localizeOptions = true, BSFormField.Type _type = BSFormField.Type.none, bool _focus = false)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.dropdown, _mandatory, _default);
		_d.options = (_options == null) ? new Dictionary<string, string>() : _options;
		_d.localizeOptions = _localizeOptions;
		_d.type = _type;
		return _d;
	}

	/// <summary>
	/// A date field ("yyyy-MM-dd"), which always holds a date.
	/// </summary>
	public static BSDataFieldDescriptor CreateDate(string _id, string _title, BSFormField.Type _type, DateTime _default)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.date, true, ISString.DateToString(_default, false, false, false));
		_d.type = _type;
		return _d;
	}

	/// <summary>
	/// A free colour ("#RRGGBB" or a colour name).
	/// </summary>
	public static BSDataFieldDescriptor CreateColorFree(string _id, string _title, string _default)
	{
		return Create(_id, _title, Kind.colorFree, false, _default);
	}

	/// <summary>
	/// A list of colours taken from the palette; the value is the comma-separated names, first
	/// the given ones.
	/// </summary>
	public static BSDataFieldDescriptor CreateColorList(string _id, string _title, string[] _colors, string _palette, string _namePrefix)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.colorList, false, ISString.Serialize(_colors, ",", false));
		_d.palette = (_palette == null) ? "" : _palette;
		_d.colorNamePrefix = (_namePrefix == null) ? "" : _namePrefix;
		return _d;
	}

	/// <summary>
	/// One colour of the palette.
	/// </summary>
	public static BSDataFieldDescriptor CreateColorPicker(string _id, string _title, string _palette, string _namePrefix, string _default)
	{
		BSDataFieldDescriptor _d = Create(_id, _title, Kind.colorPicker, false, _default);
		_d.palette = (_palette == null) ? "" : _palette;
		_d.colorNamePrefix = (_namePrefix == null) ? "" : _namePrefix;
		return _d;
	}

	protected static BSDataFieldDescriptor Create(string _id, string _title, Kind _kind, bool _mandatory, string _default)
	{
		BSDataFieldDescriptor _d = new BSDataFieldDescriptor();
		_d.id = (_id == null) ? "" : _id;
		_d.title = (_title == null) ? "" : _title;
		_d.kind = _kind;
		_d.mandatory = _mandatory;
		_d.defaultValue = (_default == null) ? "" : _default;
		return _d;
	}
}
