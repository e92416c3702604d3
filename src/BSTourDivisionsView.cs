using UnityEngine;

/// <summary>
/// List view of the selected tour's divisions.
/// </summary>
public class BSTourDivisionsView : BSAppScreenPageListView {
}
