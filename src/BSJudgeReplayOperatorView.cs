using UnityEngine;

/// <summary>
/// Page content of the replay operator screen.
/// </summary>
public class BSJudgeReplayOperatorView : BSJudgingPageView {
}
