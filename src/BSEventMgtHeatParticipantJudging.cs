using System;
using System.Collections.Generic;

/// <summary>
/// What judges see of a heat participant: its jersey colour (a stylesheet colour name) and its
/// slot in the heat.
/// </summary>
public class BSEventMgtHeatParticipantJudging
{
	protected string __jerseyColor = "";
	protected int __slot;

	public BSEventMgtHeatParticipantJudging(string _jerseyColor, int _slot)
	{
		__jerseyColor = (_jerseyColor == null) ? "" : _jerseyColor;
		__slot = _slot;
	}

	public string getJerseyColor()
	{
		return __jerseyColor;
	}

	public int getSlot()
	{
		return __slot;
	}
}
