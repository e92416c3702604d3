using System;
using System.Collections.Generic;

/// <summary>
/// Schedule of the selected event: one row per day of the event (a click prints that day's
/// schedule), then the heats still to run.
/// </summary>
public class BSEventScheduleController : BSAdminAppScreenPageListCtrl {

	public BSEventScheduleController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {
	}

	public override string getScreenCode() {
		return("page_event_schedule");
	}

	protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
		__id = getUICtrl().getSelectedEvent();
		initHeaders("");
		getView().open();
		__app.onScreenOpened(getScreenCode(), __id);
		reloadContent(_fromReload);
	}

	protected override void reloadContentRaw(bool _manualReload = false) {
		getApp().event_getInfo(__id, false, _manualReload, delegate(BSEvent _event) {
			getApp().getAllActiveHeatsForEvent(__id, false, false, delegate(int _error, Dictionary<string, string> _heats) {
				reloadDone();
				if(!isViewInit() || _event == null) return;
				DateTime _day = BSDateTime.ParseDay(_event.getDateStart());
				DateTime _last = BSDateTime.ParseDay(_event.getDateEnd());
				for(int _i = 0; _i == 0 || (_day <= _last && _i < 100); _i++, _day = _day.AddDays(1)) {
					int _index = _i;
					getView().addMenu(ISString.DateToString(_day, false, false, false), BSListItem_menu.MenuIcon.none, delegate() { print(_index); });
				}
				getView().addSeparator("event_schedule_separator_heats");
				foreach(KeyValuePair<string, string> _heat in _heats) getView().addSeparator(_heat.Value);
			});
		});
	}

	/// <summary>
	/// Prints the schedule of that day (the event has one area).
	/// </summary>
	protected void print(int _day) {
		getUICtrl().print_schedule(_day, 0, delegate(bool _printed) {
			getUICtrl().popupInformation("event_schedule_popup_print_title", _printed ? "print_popup_done" : "print_popup_error");
		});
	}
}
