using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Row of an event participant; a team slot also shows its side ("home" / "away").
/// </summary>
public class BSListItem_participant : BSListItem
{
	protected string __teamType = "";

	public void setTeamType(string _type)
	{
		__teamType = (_type == null) ? "" : _type;
		refresh();
	}

	protected override string buildLabel()
	{
		string _name = base.buildLabel();
		if (ISString.IsEmpty(__teamType)) {
			return _name;
		}
		return __teamType + ": " + _name;
	}
}
