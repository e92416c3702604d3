/*
 * Membership list view that builds rows from the list_item_membershipStatus prefab.
 */
using UnityEngine;

public class BSMembershipListView : BSAppScreenPageListView {

	protected override string getPrefabName() {
		return "list_item_membershipStatus";
	}

	protected BSMembershipListController getCtrl() {
		return __ctrl as BSMembershipListController;
	}

}
