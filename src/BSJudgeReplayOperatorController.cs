/// <summary>
/// Judge role 8: a replay controller. At this step it opens with its title; replays come with the judging job.
/// </summary>
public class BSJudgeReplayOperatorController : BSJudgeRoleController {

	public BSJudgeReplayOperatorController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_replay_operator");
	}
}
