using UnityEngine;

/// <summary>
/// Page content of the play-by-play judge screen.
/// </summary>
public class BSJudgePbpView : BSJudgingPageView {
}
