using System;
using System.Collections.Generic;

/// <summary>
/// A statistics filter to compare users with: a field and the value it must have.
/// </summary>
public class BSStatsFilter
{
	protected string __field = "";
	protected string __value = "";

	public BSStatsFilter(string _field, string _value)
	{
		__field = _field;
		__value = _value;
	}
}
