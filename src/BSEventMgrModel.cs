using System;
using System.Collections.Generic;

/// <summary>
/// The summary of one division of an event as the event summary shows it: the division and its
/// final ranking (the last round's results).
/// </summary>
public class BSEventMgrModel : BSEntity
{
	public const string OBJECT_TYPE = "EventMgrModel";

	protected List<BSEventMgtSessionParticipantResult> __results = new List<BSEventMgtSessionParticipantResult>();

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgrModel(string _idDivision, string _name, List<BSEventMgtSessionParticipantResult> _results)
	{
		__id = _idDivision;
		__name = _name;
		if (_results != null) {
			__results = _results;
		}
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	public List<BSEventMgtSessionParticipantResult> getResults()
	{
		return __results;
	}
}
