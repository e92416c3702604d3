using UnityEngine;

/// <summary>
/// Page content of the head-judge server screen.
/// </summary>
public class BSHeadJudgeServerView : BSJudgingPageView {
}
