using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu row: a localized label with an icon.
/// </summary>
public class BSListItem_menu : BSListItem
{
	public enum MenuIcon { none, edit, play, podium, feed, locked, unlocked, pause, heats }

	protected MenuIcon __icon = MenuIcon.none;

	/// <summary>
	/// Shows the label key (localized) with that icon; the key is the row's item.
	/// </summary>
	public void setMenu(string _labelKey, MenuIcon _icon)
	{
		__icon = _icon;
		setItem(_labelKey);
	}

	protected override string buildLabel()
	{
		return ISLocalization.Localize(GetObjectLabel(__item));
	}
}
