using UnityEngine;

/// <summary>
/// List view of a round's heats.
/// </summary>
public class BSEventHeatsView : BSAppScreenPageListView {
	protected override string getPrefabName() {
		return "list_item_heat";
	}
}
