using System.Collections.Generic;

/// <summary>
/// Ranking of the selected tour division. At this step it opens with its title; the ranking comes
/// with the tours job.
/// </summary>
public class BSTourRankingController : BSAdminAppScreenPageListCtrl {

	public BSTourRankingController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_tour_ranking");
	}

	protected BSTourRankingView getView() {
		return(__view as BSTourRankingView);
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedTourDivision();
		initHeaders("");

		getView().open();

		__app.onScreenOpened(getScreenCode(), __id);
	}
}
