using UnityEngine;

/// <summary>
/// Page content of the priority judge screen.
/// </summary>
public class BSJudgePriorityView : BSJudgingPageView {
}
