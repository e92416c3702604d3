using System;
using System.Collections.Generic;

/// <summary>
/// Date helpers of the model.
/// </summary>
public class BSDateTime
{
	/// <summary>
	/// Age in whole years on the date _now: one year less while the birthday of that year has not
	/// come yet. Example: born 2000-06-15 gives 23 on 2024-06-14 and 24 on 2024-06-15. A person born
	/// on 29 February has a birthday on 1 March in common years.
	/// </summary>
	public static int GetAge(DateTime _birth, DateTime _now)
	{
		int age = _now.Year - _birth.Year;
		if ((_now.Month < _birth.Month) || ((_now.Month == _birth.Month) && (_now.Day < _birth.Day))) {
			age--;
		}
		if (age < 0) {
			return 0;
		}
		return age;
	}

	/// <summary>
	/// The day of a stored date ("yyyy-MM-dd", time part ignored); default(DateTime) when empty or
	/// unparsable.
	/// </summary>
	public static DateTime ParseDay(string _date)
	{
		if (ISString.IsEmpty(_date)) {
			return default(DateTime);
		}
		string day = _date.Trim();
		if (day.Length > 10) {
			day = day.Substring(0, 10);
		}
		return ISString.ParseDate(day, default(DateTime)).Date;
	}
}
