using System;
using System.Collections.Generic;

/// <summary>
/// Registration rules of an event. Holds the registration status whose names build the event
/// menu's separator keys ("event_menu_separator_registration_" + name).
/// </summary>
public class BSDelegationRegistrationRules
{
	/// <summary>
	/// Disabled: the event takes no online registration; Upcoming: not open yet; Open: open;
	/// Closed: closed.
	/// </summary>
	public enum RegistrationStatus
	{
		Disabled = 0,
		Upcoming = 1,
		Open = 2,
		Closed = 3
	}

	public static RegistrationStatus StringToRegistrationStatus(string _value)
	{
		try {
			return (RegistrationStatus)Enum.Parse(typeof(RegistrationStatus), _value);
		} catch {
			return RegistrationStatus.Disabled;
		}
	}
}
