using UnityEngine;

/// <summary>
/// Page content of the judge client screen.
/// </summary>
public class BSJudgeClientView : BSJudgingPageView {
}
