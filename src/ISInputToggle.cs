using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggle with a value setter; setting a new state fires onValueChanged as Toggle does.
/// </summary>
public class ISInputToggle : Toggle
{
	public void setValue(bool _on)
	{
		isOn = _on;
	}
}
