using UnityEngine;

/// <summary>
/// List view of the selected event's divisions.
/// </summary>
public class BSEventDivisionsView : BSAppScreenPageListView {
}
