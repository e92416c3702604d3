using UnityEngine;

/// <summary>
/// Menu list view of one tour.
/// </summary>
public class BSTourMenuView : BSAppScreenPageListView {
}
