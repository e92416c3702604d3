using UnityEngine;

/// <summary>
/// Page content of the head-judge scoring screen.
/// </summary>
public class BSHeadJudgeScoringView : BSJudgingPageView {
}
