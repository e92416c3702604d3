/// <summary>
/// Judge role 6: the beach commentator. It shows the crew member and the head judge's session.
/// </summary>
public class BSJudgeBeachController : BSJudgeRoleController {

	public BSJudgeBeachController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_judge_beach_commentator");
	}
}
