/*
 * Holds one registration discount of an event and moves it between JSON, a string dictionary and
 * getters. The JSON methods and the dictionary methods use the same four keys (id_event,
 * item_type, code, amount), and both write the two integers as their ToString text. So a discount
 * exported by one can be read back by the other. A discount made with the event and item type
 * constructor starts with an empty code and a zero amount until values are loaded into it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// A registration discount of an event: a code and an amount; the item type says what the
/// discount applies to (as the discount pages give it).
/// </summary>
public class BSEventRegDiscount : BSEntity
{
	public const string OBJECT_TYPE = "EventRegDiscount";

	/// <summary>
	/// Empty-string defaults mean that exporting a discount which was never loaded writes "" rather
	/// than null for id_event and code.
	/// </summary>
	protected string __idEvent = "";
	protected int __itemType;
	protected string __code = "";
	protected int __amount;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventRegDiscount(string _idEvent, int _itemType)
	{
		__idEvent = _idEvent;
		__itemType = _itemType;
	}

	public BSEventRegDiscount(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	override public void initFromJSON(JSONObject _json)
	{
		base.initFromJSON(_json);
		__idEvent = ISAWS.GetValueFromJSON(_json, "id_event");
		__itemType = ISAWS.GetValueFromJSONToInt(_json, "item_type");
		__code = ISAWS.GetValueFromJSON(_json, "code");
		__amount = ISAWS.GetValueFromJSONToInt(_json, "amount");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_event", __idEvent);
		// The integer fields are written as text, matching what initFromJSON reads back through
		// GetValueFromJSONToInt.
		json.AddField("item_type", __itemType.ToString());
		json.AddField("code", __code);
		json.AddField("amount", __amount.ToString());
		return json;
	}

	override public Dictionary<string, string> getValues()
	{
		Dictionary<string, string> _values = base.getValues();
		_values.Add("id_event", __idEvent);
		_values.Add("item_type", __itemType.ToString());
		_values.Add("code", __code);
		_values.Add("amount", __amount.ToString());
		return _values;
	}

	/// <summary>
	/// Only keys present in the dictionary are applied; for example {"code":"X"} replaces the code
	/// and leaves the event, item type and amount as they were.
	/// </summary>
	override public void setValues(Dictionary<string, string> _values)
	{
		base.setValues(_values);
		if (_values.ContainsKey("id_event")) __idEvent = _values["id_event"];
		if (_values.ContainsKey("item_type")) __itemType = ISString.ParseInt(_values["item_type"]);
		if (_values.ContainsKey("code")) __code = _values["code"];
		if (_values.ContainsKey("amount")) __amount = ISString.ParseInt(_values["amount"]);
	}

	public string getIdEvent()
	{
		return __idEvent;
	}

	/// <summary>
	/// Makes a copy belong to an event and an item type.
	/// </summary>
	public void setIdEvent(string _idEvent, int _itemType)
	{
		// The event and the item type are set together, as in the first constructor, so both
		// always describe the same owner.
		__idEvent = _idEvent;
		__itemType = _itemType;
	}

	public int getItemType()
	{
		return __itemType;
	}

	public string getCode()
	{
		return __code;
	}

	public int getAmount()
	{
		return __amount;
	}
}
