using System;
using System.Collections.Generic;

/// <summary>
/// A heat of a round as the seeding screen shows it: one seed (or none) per slot and the jersey
/// colour of each slot.
/// </summary>
public class BSEventMgtActionHeat : BSObject
{
	public const string OBJECT_TYPE = "EventMgtActionHeat";

	protected int __index;
	protected BSEventMgtActionSeed[] __seeds;
	protected string[] __jerseyColors;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	/// <summary>
	/// An empty heat of _nbSlots slots; _jerseyColors gives the colour of each slot (may be shorter
	/// or hold empty texts).
	/// </summary>
	public BSEventMgtActionHeat(int _index, int _nbSlots, string[] _jerseyColors)
	{
		__index = _index;
		__id = _index.ToString();
		__seeds = new BSEventMgtActionSeed[_nbSlots];
		__jerseyColors = new string[_nbSlots];
		for (int i = 0; i < _nbSlots; ++i) {
			string color = "";
			if (_jerseyColors != null && i < _jerseyColors.Length && _jerseyColors[i] != null) {
				color = _jerseyColors[i];
			}
			__jerseyColors[i] = color;
		}
	}

	override public string getObjectType()
	{
		return OBJECT_TYPE;
	}

	/// <summary>
	/// 0-based index of the heat in the round.
	/// </summary>
	public int getIndex()
	{
		return __index;
	}

	public int getNbSlots()
	{
		return __seeds.Length;
	}

	/// <summary>
	/// Puts a seed in a slot; null empties it.
	/// </summary>
	public void setSeedAt(int _slot, BSEventMgtActionSeed _seed)
	{
		if (_slot < 0 || _slot >= __seeds.Length) {
			return;
		}
		__seeds[_slot] = _seed;
	}

	/// <summary>
	/// The 1-based seed in the slot, 0 when empty.
	/// </summary>
	public int getSeedAt(int _slot)
	{
		if (_slot < 0 || _slot >= __seeds.Length || __seeds[_slot] == null) {
			return 0;
		}
		return __seeds[_slot].getSeed();
	}

	public BSEventMgtActionSeed getSeedObjectAt(int _slot)
	{
		if (_slot < 0 || _slot >= __seeds.Length) {
			return null;
		}
		return __seeds[_slot];
	}

	public string getJerseyColorAt(int _slot)
	{
		if (_slot < 0 || _slot >= __jerseyColors.Length) {
			return "";
		}
		return __jerseyColors[_slot];
	}

	/// <summary>
	/// Sum of the 1-based seeds in the heat; -1 when the heat is empty (no status then).
	/// Example: seeds 1, 8, 9 and 16 give 34.
	/// </summary>
	public int getScore()
	{
		int score = 0;
		bool any = false;
		for (int i = 0; i < __seeds.Length; ++i) {
			if (__seeds[i] != null) {
				score += __seeds[i].getSeed();
				any = true;
			}
		}
		if (!any) {
			return -1;
		}
		return score;
	}

	/// <summary>
	/// The lowest 1-based seed of the heat (its lead seed), 0 when empty.
	/// </summary>
	public int getLowestSeed()
	{
		int lowest = 0;
		for (int i = 0; i < __seeds.Length; ++i) {
			if (__seeds[i] != null) {
				int seed = __seeds[i].getSeed();
				if (lowest == 0 || seed < lowest) {
					lowest = seed;
				}
			}
		}
		return lowest;
	}

	/// <summary>
	/// How the heat's seed total compares with the average (-1 below, 0 at, 1 above): the seeding
	/// screen does not show it, so it is not kept.
	/// </summary>
	public void setScoreStatus(int _status)
	{
	}
}
