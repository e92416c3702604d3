using UnityEngine;

/// <summary>
/// List of a light organization's own teams; the controller adds its trailing "add" button.
/// </summary>
public class BSOrgTeamListView : BSAppScreenPageListView {
}
