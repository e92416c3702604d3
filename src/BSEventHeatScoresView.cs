using UnityEngine;

/// <summary>
/// Page content of one heat's scores.
/// </summary>
public class BSEventHeatScoresView : BSAppScreenPageContentView {
}
