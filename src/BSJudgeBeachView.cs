using UnityEngine;

/// <summary>
/// Page content of the beach commentator screen.
/// </summary>
public class BSJudgeBeachView : BSJudgingPageView {
}
