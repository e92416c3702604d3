using System.Collections.Generic;

/// <summary>
/// Form screen that adds a stop to a tour division: one of the organization's event divisions of
/// the same age class and sport. The stop is named "event – division".
/// </summary>
public class BSTourDivisionStopAddController : BSAdminAppScreenPageFormCtrl {
	public const string PARAM_TOUR_DIVISION = "tour_division";

	protected Dictionary<string, BSEventDivision> __divisions = new Dictionary<string, BSEventDivision>();

	public BSTourDivisionStopAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_tour_division_stop_add"; }

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		BSTourDivision _tourDivision = _params.ContainsKey(PARAM_TOUR_DIVISION) ? _params[PARAM_TOUR_DIVISION] as BSTourDivision : null;
		getUICtrl().updateCurrentScreenParamsValue(PARAM_TOUR_DIVISION, _tourDivision);
		initHeaders();

		getView().showScreen();

		__app.onScreenOpened(getScreenCode(), (_tourDivision != null) ? _tourDivision.getId() : "");
		if(_tourDivision == null) return;
		__item = new BSTourDivisionStop(_tourDivision.getId());
		loadForm(_tourDivision.getId(), true);
	}

	/// <summary>
	/// Shows the form once the event divisions that can be stops are loaded.
	/// </summary>
	protected void loadForm(string _tourDivId, bool _isNew) {
		getApp().tour_getStopDivisions(_tourDivId, delegate(List<BSEventDivision> _list) {
			if(!isViewInit()) return;
			__divisions.Clear();
			Dictionary<string, string> _options = new Dictionary<string, string>();
			for(int i = 0; i < _list.Count; i++) {
				__divisions[_list[i].getId()] = _list[i];
				_options[_list[i].getId()] = getStopName(_list[i]);
			}
			Dictionary<string, object> _moreData = new Dictionary<string, object>();
			_moreData.Add("options", _options);
			getView().initForObject(__item, _isNew, _moreData);
			onFormReady();
		});
	}

	protected virtual void onFormReady() {
	}

	protected string getStopName(BSEventDivision _division) {
		return getApp().getObjectNameFromCache("event:" + _division.getIdEvent()) + " – " + _division.getDivisionName();
	}

	/// <summary>
	/// The stop takes the event and the name of its division.
	/// </summary>
	protected void completeValues(Dictionary<string, string> _values) {
		BSEventDivision _division = __divisions[_values["id_division"]];
		_values["id_event"] = _division.getIdEvent();
		_values["name"] = getStopName(_division);
	}

	protected override void applyChanges(Dictionary<string, string> _values) {
		completeValues(_values);
		getApp().tour_addStop(_values, manageApplyReturn);
	}

	protected void manageApplyReturn(int _error) {
		if(_error != BSApp.ERROR_NONE) {
			getUICtrl().popupInformation("tour_division_stop_add_popup_error_title", "tour_division_stop_add_popup_error_content");
			return;
		}
		gotoPreviousScreen();
	}
}
