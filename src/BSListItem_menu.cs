using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu row: a localized label.
/// </summary>
public class BSListItem_menu : BSListItem
{
	public enum MenuIcon { none, edit, play, podium, feed, locked, unlocked, pause, heats }

	/// <summary>
	/// Shows the label key (localized); the key is the row's item. The row draws no icon, so
	/// _icon is not kept.
	/// </summary>
	public void setMenu(string _labelKey, MenuIcon _icon)
	{
		setItem(_labelKey);
	}

	protected override string buildLabel()
	{
		return ISLocalization.Localize(GetObjectLabel(__item));
	}
}
