/*
 * Adds membership types as list rows built from the membership-type item prefab.
 */
using System;
using UnityEngine;

public class BSMembershipMenuView : BSAppScreenPageListView {
	public void addType(BSMembershipType _type) {
		addItem(_type, "list_item_membership_type", null, true, true, ISUIListItem.Type.item, "", "", "");
	}
}
