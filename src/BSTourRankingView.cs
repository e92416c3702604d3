using UnityEngine;

/// <summary>
/// List view of a tour division's ranking.
/// </summary>
public class BSTourRankingView : BSAppScreenPageListView {
}
