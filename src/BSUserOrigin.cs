using System;
using System.Collections.Generic;

/// <summary>
/// Where a new user was created from (the organization, event and division being edited); its
/// keys go with the new user's values.
/// </summary>
public class BSUserOrigin
{
	protected string __idOrganization = "";
	protected string __idEvent = "";
	protected string __idDivision = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSUserOrigin(string _idOrganization, string _idEvent, string _idDivision)
	{
		__idOrganization = (_idOrganization == null) ? "" : _idOrganization;
		__idEvent = (_idEvent == null) ? "" : _idEvent;
		__idDivision = (_idDivision == null) ? "" : _idDivision;
	}

	public static BSUserOrigin CreateFromNewParticipant(string _idOrganization, string _idEvent, string _idDivision)
	{
		return new BSUserOrigin(_idOrganization, _idEvent, _idDivision);
	}

	/// <summary>
	/// Adds (or replaces) "origin_id_organization", "origin_id_event" and "origin_id_division" and
	/// answers the same dictionary.
	/// </summary>
	public Dictionary<string, string> addValues(Dictionary<string, string> _values)
	{
		_values["origin_id_organization"] = __idOrganization;
		_values["origin_id_event"] = __idEvent;
		_values["origin_id_division"] = __idDivision;
		return _values;
	}
}
