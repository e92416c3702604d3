using UnityEngine;

/// <summary>
/// List view of one member's memberships.
/// </summary>
public class BSMemberEditView : BSAppScreenPageListView {
}
