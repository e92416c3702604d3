using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of a team roster player: shirt number (when set) and name.
/// </summary>
public class BSListItem_roster : BSListItem
{
	protected override string buildLabel()
	{
		BSUserRoster _player = __item as BSUserRoster;
		string _name = base.buildLabel();
		if (_player == null || _player.getNumber() < 0) {
			return _name;
		}
		return "#" + _player.getNumber() + " " + _name;
	}
}
