using UnityEngine;

/// <summary>
/// List view of the organization's tours.
/// </summary>
public class BSAdminToursView : BSAppScreenPageListView {
}
