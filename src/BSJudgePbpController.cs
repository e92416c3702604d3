/// <summary>
/// Judge role 2: play-by-play entry. It shows the crew member and the head judge's session.
/// </summary>
public class BSJudgePbpController : BSJudgeRoleController {

	public BSJudgePbpController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_pbp");
	}
}
