using System;
using System.Collections.Generic;

/// <summary>
/// A seed of a round on the seeding screen: its number (1-based) and where it comes from (label,
/// e.g. "Seed 3" or "Round 1 H2 #1").
/// </summary>
public class BSEventMgtActionSeed : BSObject
{
	public const string OBJECT_TYPE = "EventMgtActionSeed";

	protected int __seed;
	protected string __label = "";

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSEventMgtActionSeed(int _seed, string _label)
	{
		__id = _seed.ToString();
		__seed = _seed;
		__label = _label;
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// The seed number, 1-based.
	/// </summary>
	public int getSeed()
	{
		return __seed;
	}

	public string getLabel()
	{
		return __label;
	}

	/// <summary>
	/// The seeding screen lets every seed be picked, so whether one may be is not kept.
	/// </summary>
	public void setCanSelect(bool _canSelect)
	{
	}
}
