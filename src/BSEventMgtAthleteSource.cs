using System;
using System.Collections.Generic;

/// <summary>
/// A link of a heat draw: athletes going from a source action to a destination action. From a
/// round, "nb" is the number of athletes of each heat that go on (the best nb of each heat);
/// otherwise (from the seeding, or from a round into its sessions) it is the total number.
/// Links are rebuilt by BSHeatDrawData.refreshLinks and are not stored.
/// </summary>
public class BSEventMgtAthleteSource : BSObject
{
	public const string OBJECT_TYPE = "EventMgtAthleteSource";

	protected BSEventMgtAction __source;
	protected BSEventMgtAction __destination;
	protected int __nb;
	protected bool __perHeat;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtAthleteSource(BSEventMgtAction _source, BSEventMgtAction _destination, int _nb, bool _perHeat)
	{
		__source = _source;
		__destination = _destination;
		__nb = _nb;
		__perHeat = _perHeat;
		__id = ((_source == null) ? "" : _source.getId()) + ">" + ((_destination == null) ? "" : _destination.getId());
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	public BSEventMgtAction getSourceActionObject()
	{
		return __source;
	}

	public BSEventMgtAction getDestinationActionObject()
	{
		return __destination;
	}

	public bool isPerHeat()
	{
		return __perHeat;
	}

	/// <summary>
	/// The athletes of the link: with _total, all of them (per heat × the source round's heats),
	/// else per heat. Example: the best 2 of each of 4 heats give 8 (total) or 2.
	/// </summary>
	public int getNbPlayers(bool _total)
	{
		if (!__perHeat || !_total) {
			return __nb;
		}
		BSEventMgtAction_round round = __source as BSEventMgtAction_round;
		if (round == null) {
			return __nb;
		}
		return __nb * round.getNbHeats();
	}
}
