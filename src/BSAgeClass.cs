using System;
using System.Collections.Generic;

/// <summary>
/// An age class: a gender and an age range. Its code is "gender_min_max" (e.g. "woman_0_12" for
/// girls under 12, "man_0_99" for open men); 0 means no lower bound and 99 no upper bound. The
/// code is the division id ("age_class") of divisions and teams.
/// </summary>
public class BSAgeClass
{
	public enum Gender
	{
		man,
		woman,
		coed
	}

	public const int AGE_NO_MIN = 0;
	public const int AGE_NO_MAX = 99;
	/// <summary>
	/// Classes whose upper bound is below this age are youth classes ("boys"/"girls").
	/// </summary>
	public const int AGE_ADULT = 18;

	protected Gender __gender = Gender.coed;
	protected int __ageMin = AGE_NO_MIN;
	protected int __ageMax = AGE_NO_MAX;

	// ======================================================
	// CONSTRUCT
	// ======================================================

	public BSAgeClass(Gender _gender, int _ageMin, int _ageMax)
	{
		__gender = _gender;
		__ageMin = _ageMin;
		__ageMax = _ageMax;
	}

	public static string CreateCode(Gender _gender, int _ageMin, int _ageMax)
	{
		return _gender.ToString() + "_" + _ageMin.ToString() + "_" + _ageMax.ToString();
	}

	/// <summary>
	/// The code of the form values _prefix + "gender", "age_min" and "age_max" (an empty "age_max"
	/// gives no upper bound); null when one of the three keys is missing.
	/// </summary>
	public static string CreateCodeFromValues(Dictionary<string, string> _values, string _prefix)
	{
		if (!_values.ContainsKey(_prefix + "gender") || !_values.ContainsKey(_prefix + "age_min") || !_values.ContainsKey(_prefix + "age_max")) {
			return null;
		}
		return CreateCode(StringToGender(_values[_prefix + "gender"]), ISString.ParseInt(_values[_prefix + "age_min"]), ISString.ParseInt(_values[_prefix + "age_max"], AGE_NO_MAX));
	}

	/// <summary>
	/// The class of a code made by CreateCode; null when the code is empty or malformed.
	/// </summary>
	public static BSAgeClass CreateFromCode(string _code)
	{
		if (ISString.IsEmpty(_code)) {
			return null;
		}
		string[] parts = _code.Split('_');
		if (parts.Length != 3) {
			return null;
		}
		Gender gender;
		try {
			gender = (Gender)Enum.Parse(typeof(Gender), parts[0]);
		} catch {
			return null;
		}
		int ageMin = ISString.ParseInt(parts[1], -1, false);
		int ageMax = ISString.ParseInt(parts[2], -1, false);
		if (ageMin < 0 || ageMax < 0) {
			return null;
		}
		return new BSAgeClass(gender, ageMin, ageMax);
	}

	/// <summary>
	/// Tolerant parse: the enum names, and the usual words of imports ("M", "male", "men", "boys",
	/// "F", "female", "women", "girls", "mixed" ...), any case. Anything else gives coed.
	/// </summary>
	public static Gender StringToGender(string _value)
	{
		if (ISString.IsEmpty(_value)) {
			return Gender.coed;
		}
		string value = _value.Trim().ToLower();
		switch (value) {
			case "man":
			case "men":
			case "m":
			case "male":
			case "boy":
			case "boys":
			case "h":
			case "homme":
			case "hommes":
				return Gender.man;
			case "woman":
			case "women":
			case "w":
			case "f":
			case "female":
			case "girl":
			case "girls":
			case "femme":
			case "femmes":
				return Gender.woman;
		}
		return Gender.coed;
	}

	public string getCode()
	{
		return CreateCode(__gender, __ageMin, __ageMax);
	}

	public Gender getGender()
	{
		return __gender;
	}

	public int getAgeMin()
	{
		return __ageMin;
	}

	public int getAgeMax()
	{
		return __ageMax;
	}

	/// <summary>
	/// A youth class: it has an upper bound below the adult age (e.g. under 16).
	/// </summary>
	public bool isYoung()
	{
		return hasMax() && (__ageMax < AGE_ADULT);
	}

	/// <summary>
	/// Both bounds set, e.g. 12 to 14.
	/// </summary>
	public bool isRange()
	{
		return hasMin() && hasMax();
	}

	/// <summary>
	/// Only an upper bound, e.g. under 12.
	/// </summary>
	public bool isUnder()
	{
		return !hasMin() && hasMax();
	}

	/// <summary>
	/// Only a lower bound, e.g. over 35.
	/// </summary>
	public bool isAbove()
	{
		return hasMin() && !hasMax();
	}

	protected bool hasMin()
	{
		return __ageMin > AGE_NO_MIN;
	}

	protected bool hasMax()
	{
		return (__ageMax > 0) && (__ageMax < AGE_NO_MAX);
	}

	/// <summary>
	/// Younger classes first: by lower bound, then upper bound, then gender (man, woman, coed).
	/// Example: under 12 &lt; under 14 &lt; open &lt; over 35. A null class sorts last.
	/// </summary>
	public int CompareTo(BSAgeClass _other)
	{
		if (_other == null) {
			return -1;
		}
		if (__ageMin != _other.__ageMin) {
			return __ageMin.CompareTo(_other.__ageMin);
		}
		if (__ageMax != _other.__ageMax) {
			return __ageMax.CompareTo(_other.__ageMax);
		}
		return ((int)__gender).CompareTo((int)_other.__gender);
	}
}
