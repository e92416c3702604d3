using UnityEngine;

/// <summary>
/// List view of the event schedule screen: the event's days, then its heats.
/// </summary>
public class BSEventScheduleView : BSAppScreenPageListView {
}
