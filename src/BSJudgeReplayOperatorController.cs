/// <summary>
/// Judge role 8: a replay controller. It shows the crew member and the head judge's session.
/// </summary>
public class BSJudgeReplayOperatorController : BSJudgeRoleController {

	public BSJudgeReplayOperatorController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_replay_operator");
	}
}
