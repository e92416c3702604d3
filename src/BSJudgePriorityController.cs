/// <summary>
/// Judge role 3: the priority judge. It shows the crew member and the head judge's session.
/// </summary>
public class BSJudgePriorityController : BSJudgeRoleController {

	public BSJudgePriorityController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_priority");
	}
}
