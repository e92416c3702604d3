using UnityEngine;

/// <summary>
/// List view of the organization's events.
/// </summary>
public class BSAdminEventsView : BSAppScreenPageListView {
}
