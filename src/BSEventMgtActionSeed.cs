using System;
using System.Collections.Generic;

/// <summary>
/// A seed of a round on the seeding screen: its number (1-based), where it comes from (label,
/// e.g. "Seed 3" or "Round 1 H2 #1") and whether the operator may pick it.
/// </summary>
public class BSEventMgtActionSeed : BSObject
{
	public const string OBJECT_TYPE = "EventMgtActionSeed";

	protected int __seed;
	protected string __label = "";
	protected bool __canSelect;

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

	public bool canSelect()
	{
		return __canSelect;
	}

	public void setCanSelect(bool _canSelect)
	{
		__canSelect = _canSelect;
	}
}
