using System;
using System.Collections.Generic;

/// <summary>
/// A statistics filter to compare users with (the type of BSAppUI.showPage_user_compare's
/// filter); no screen of this program makes one.
/// </summary>
public class BSStatsFilter
{
}
