using UnityEngine;

/// <summary>
/// Page content of the event schedule screen.
/// </summary>
public class BSEventScheduleView : BSAppScreenPageContentView {
}
