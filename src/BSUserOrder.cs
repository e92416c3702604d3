using System;
using System.Collections.Generic;

/// <summary>
/// A registration order made by a user on the registration site for an event (item type 0): the
/// buyer's name, the amount paid and the order status.
/// </summary>
public class BSUserOrder : BSEntity
{
	public const string OBJECT_TYPE = "UserOrder";

	protected string __idEvent = "";
	protected int __itemType;
	protected string __idUser = "";
	protected int __amount;
	protected string __status = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSUserOrder(JSONObject _json) : base(_json)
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
		__idUser = ISAWS.GetValueFromJSON(_json, "id_user");
		__amount = ISAWS.GetValueFromJSONToInt(_json, "amount");
		__status = ISAWS.GetValueFromJSON(_json, "status");
	}

	override public JSONObject exportToJSON()
	{
		JSONObject json = base.exportToJSON();
		json.AddField("id_event", __idEvent);
		json.AddField("item_type", __itemType.ToString());
		json.AddField("id_user", __idUser);
		json.AddField("amount", __amount.ToString());
		json.AddField("status", __status);
		return json;
	}

	public int getAmount()
	{
		return __amount;
	}

	public string getStatus()
	{
		return __status;
	}
}
