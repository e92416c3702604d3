using System;
using System.Collections.Generic;

/// <summary>
/// An event of an organization as the organization sees it. It holds the status values that the
/// event menu sends as "status" and "status_sub" (their int values are what the store keeps).
/// </summary>
public class BSOrganizationEvent : BSEntity
{
	public const string OBJECT_TYPE = "OrganizationEvent";

	/// <summary>
	/// upcoming: not started; live: running (see SubStatus); over: finished.
	/// </summary>
	public enum Status
	{
		upcoming = 0,
		live = 1,
		over = 2
	}

	/// <summary>
	/// Detail of a live event: start = running, onhold = paused.
	/// </summary>
	public enum SubStatus
	{
		none = 0,
		start = 1,
		onhold = 2
	}

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationEvent()
	{
	}

	public BSOrganizationEvent(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}
}
