using System;
using System.Collections.Generic;

/// <summary>
/// A division template of an organization: the division settings event and tour divisions are
/// made from.
/// </summary>
public class BSOrganizationTplDivision : BSDivisionObjectStatus
{
	public const string OBJECT_TYPE = "OrganizationTplDivision";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSOrganizationTplDivision(JSONObject _json) : base(_json)
	{
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}
}
