using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Separator row showing a text.
/// </summary>
public class BSListItem_separatorLabel : BSListItem
{
	protected string __text = "";

	public void setLabel(string _text)
	{
		__text = (_text == null) ? "" : _text;
		refresh();
	}

	protected override string buildLabel()
	{
		return __text;
	}
}
