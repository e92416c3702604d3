/// <summary>
/// Judge role 1: a judge scores the runs of the heat the head judge started. It shows the crew member and the head judge's session.
/// </summary>
public class BSJudgeScoringController : BSJudgeRoleController {

	public BSJudgeScoringController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_scoring");
	}
}
