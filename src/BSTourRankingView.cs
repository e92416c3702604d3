using UnityEngine;

/// <summary>
/// List view of a tour division's ranking.
/// </summary>
public class BSTourRankingView : BSAppScreenPageListView {
	protected override string getPrefabName() {
		return "list_item_tour_ranking";
	}
}
