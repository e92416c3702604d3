using UnityEngine;

/// <summary>
/// List view of one member's memberships.
/// </summary>
public class BSMemberEditView : BSAppScreenPageListView {
	protected override string getPrefabName() {
		return "list_item_user_membership";
	}
}
