/*
 * Shows the ranking of one division of the selected tour. Each reload fetches the tour, picks the
 * division, stores it as the selected one, sets the title and then asks for its ranking. The title
 * button opens a division picker that changes the selection and reloads.
 */
using System.Collections.Generic;

/// <summary>
/// Ranking of the selected tour division (the tour's first division when none is selected) from
/// the tour points of its stops; the title button switches to another division of the tour.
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
		initHeaders("");
		getUICtrl().showTopBarTitleBtn(onBtnTitle);

		getView().open();

		reloadContent(false);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().tour_getInfo(getUICtrl().getSelectedTourId(), delegate(BSTour _tour) {
			List<BSTourDivision> _divisions = (_tour != null) ? _tour.getDivisions() : new List<BSTourDivision>();
			__id = getUICtrl().getSelectedTourDivision();
			BSTourDivision _division = null;
			for(int i = 0; i < _divisions.Count; i++) {
				// With a selection, the matching division is taken; with none, the first one wins,
				// since _division is only set while still null. E.g. divisions A, B: selection
				// empty gives A, B gives B, and an id not in the tour gives none.
				if(_divisions[i].getId() == __id || (_division == null && ISString.IsEmpty(__id))) _division = _divisions[i];
			}
			if(_division == null) {
				reloadContent_back<BSTourRankingItem>(null);
				return;
			}
			// Written back so that an empty selection becomes the chosen division's id for later
			// screens and for the title popup.
			__id = _division.getId();
			getUICtrl().setSelectedTourDivision(__id);
			getUICtrl().setTopBarTitle(_division.getDivisionName(), false, false);
			// Reported here rather than in openRaw so that the resolved division id is the one
			// sent.
			__app.onScreenOpened(getScreenCode(), __id);
			getApp().tour_getRanking(__id, true, reloadContent_back<BSTourRankingItem>);
		});
	}

	public void onBtnTitle() {
		getUICtrl().popupInputSelectTourDivision("tour_ranking_popup_division_title", "tour_ranking_popup_division_field", delegate(bool _ok, string _id) {
			// A cancelled popup or the same division leaves the screen as it is.
			if(!_ok || _id == __id) return;
			getUICtrl().setSelectedTourDivision(_id);
			reloadContent(true);
		}, __id);
	}
}
