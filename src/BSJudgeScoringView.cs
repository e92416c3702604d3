using UnityEngine;

/// <summary>
/// Page content of the judge scoring screen.
/// </summary>
public class BSJudgeScoringView : BSJudgingPageView {
}
