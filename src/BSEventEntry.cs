using System;
using System.Collections.Generic;

/// <summary>
/// A user's entry into an event division. Holds the registration status values of the user's
/// "registration_status" map (division id to int).
/// </summary>
public class BSEventEntry
{
	/// <summary>
	/// NONE: not registered; SHOPPING_CART: chosen but not paid; REGISTERED: registration done.
	/// </summary>
	public enum RegistrationStatus
	{
		NONE = 0,
		SHOPPING_CART = 1,
		REGISTERED = 2
	}
}
