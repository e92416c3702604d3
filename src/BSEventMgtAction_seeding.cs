using System;
using System.Collections.Generic;

/// <summary>
/// The seeding of a heat draw: the division's entrants in seed order. Its destinations are the
/// first rounds; each takes the next seeds (its destinations' places in order).
/// </summary>
public class BSEventMgtAction_seeding : BSEventMgtAction
{
	public new const string OBJECT_TYPE = "EventMgtActionSeeding";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtAction_seeding(string _idHeatDraw) : base(TYPE_SEEDING, _idHeatDraw)
	{
		__id = TYPE_SEEDING;
		__name = TYPE_SEEDING;
		__creationStatus = CreationStatus.Ok;
	}

	public BSEventMgtAction_seeding(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// The places the seeding fills: the sum of its destinations' places.
	/// </summary>
	public int getNbPlayersOut()
	{
		return CountPlayers(__destinations, __destinations.Count);
	}
}
