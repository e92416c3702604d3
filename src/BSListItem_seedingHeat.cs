using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of the seeding screen: one heat ("heat 1: 1 (red), 8 (white), -") with the seed and the
/// jersey colour of each slot ("-" for an empty slot). A click on a slot (onSeedClicked) hands
/// that slot's seed to the callback.
/// </summary>
public class BSListItem_seedingHeat : BSListItem
{
	protected Action<BSEventMgtActionSeed> __callback;

	public void setCallback(Action<BSEventMgtActionSeed> _callback)
	{
		__callback = _callback;
	}

	/// <summary>
	/// The handler of a slot's button: the seed in that slot goes to the callback (an empty
	/// slot does nothing).
	/// </summary>
	public void onSeedClicked(int _slot)
	{
		BSEventMgtActionHeat _heat = __item as BSEventMgtActionHeat;
		if (_heat == null || __callback == null || _slot < 0 || _slot >= _heat.getNbSlots()) {
			return;
		}
		BSEventMgtActionSeed _seed = _heat.getSeedObjectAt(_slot);
		if (_seed != null) {
			__callback(_seed);
		}
	}

	protected override string buildLabel()
	{
		BSEventMgtActionHeat _heat = __item as BSEventMgtActionHeat;
		if (_heat == null) {
			return base.buildLabel();
		}
		List<string> _slots = new List<string>();
		for (int i = 0; i < _heat.getNbSlots(); i++) {
			int _seed = _heat.getSeedAt(i);
			string _slot = (_seed > 0) ? _seed.ToString() : "-";
			string _jersey = _heat.getJerseyColorAt(i);
			if (!ISString.IsEmpty(_jersey)) {
				_slot += " (" + _jersey + ")";
			}
			_slots.Add(_slot);
		}
		return "heat " + (_heat.getIndex() + 1) + ": " + ISString.Serialize(_slots, ", ", false);
	}
}
