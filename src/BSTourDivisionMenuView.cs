using UnityEngine;

/// <summary>
/// Menu list view of one tour division.
/// </summary>
public class BSTourDivisionMenuView : BSAppScreenPageListView {
}
