/*
 * Drives the form screen that adds one division to an event. Opening the screen reads the event id
 * and an optional title from the screen params, falling back to the event selected in the UI. It
 * stores both in fields, sets them as the UI selection and writes them back into the current
 * screen's history params. It then shows the form for a new BSEventDivision. On save, applyChanges
 * first loads the event's divisions to look for a clashing id, and only then does applyChanges_raw
 * send the add request.
 */
using System.Collections.Generic;

public class BSDivisionAddController : BSAdminAppScreenPageFormCtrl
{
    public const string PARAM_TITLE = "title";
    public const string PARAM_ID_EVENT = "event_id";

    protected string __topBarTitle = "";
    protected string __idEvent = "";

    // ----------------------------------------------------------------------------

    public BSDivisionAddController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    // ----------------------------------------------------------------------------

    public override string getScreenCode()
    {
        return "page_division_add";
    }

    public override string getTopbarTitle()
    {
        // An empty or unset title falls back to the base class title, so a title param only
        // overrides it when non-empty.
        if (!string.IsNullOrEmpty(__topBarTitle)) return __topBarTitle;

        return base.getTopbarTitle();
    }

    // ----------------------------------------------------------------------------

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // When the key is present, the value is cast with "as string", so a value of another type
        // gives a null event id rather than the selected event.
        string eventId = (_params.ContainsKey(PARAM_ID_EVENT) ? (_params[PARAM_ID_EVENT] as string) : getUICtrl().getSelectedEvent());
        string title = (_params.ContainsKey(PARAM_TITLE) ? (_params[PARAM_TITLE] as string) : "");

        updateParams(eventId, title);
    }

    protected void updateHistoryParams()
    {
        // Writing the values back into the current screen's params lets a return to this screen
        // reopen with the same event and title.
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_EVENT, __idEvent);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TITLE, __topBarTitle);
    }

    protected void updateParams(string _eventId, string _title)
    {
        __idEvent = _eventId;
        __topBarTitle = _title;
        // Making this event the UI selection matters later: applyChanges loads divisions through
        // getSelectedEvent, not through __idEvent.
        getUICtrl().setSelectedEvent(__idEvent);

        updateHistoryParams();
    }

    // ----------------------------------------------------------------------------

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        getView().showScreen();

        // The new division is bound to the event id resolved from the params before the view
        // builds the form for it.
        __item = new BSEventDivision(__idEvent);
        getView().initForObject(__item, true);

        __app.onScreenOpened(getScreenCode());
    }

    protected override void applyChanges(Dictionary<string, string> _values)
    {
        getApp().event_getDivisions(getUICtrl().getSelectedEvent(), true, false, (_divisions) =>
        {
            string newId = _values["id"];
            int nbSame = 0;
            for (int i = 0; i < _divisions.Count; i++)
            {
                // This is a substring match, so ids that merely contain the new id also count. For
                // example, with existing "u12", "u12*2" and "u12a", a new id "u12" gives nbSame =
                // 3.
                if (_divisions[i].getId().Contains(newId)) nbSame++;
            }

            if (nbSame > 0)
            {
                getUICtrl().popupQuestion("division_add_popup_error_title", "division_add_form_error_division_exists", (_ok) =>
                {
                    if (_ok)
                    {
                        // Accepting the question saves with a numbered suffix: with nbSame = 2,
                        // the id "u12" is sent as "u12*3".
                        _values["id"] = newId + "*" + (nbSame + 1);
                        applyChanges_raw(_values);
                    }
                    else
                    {
                        // Declining clears the item's id so the user can type a different one
                        // instead of saving.
                        __item.setId("");
                    }
                });
            }
            else
            {
                applyChanges_raw(_values);
            }
        });
    }

    protected void applyChanges_raw(Dictionary<string, string> _values)
    {
        getApp().admin_addEventDivision(_values, (_error) =>
        {
            if (_error == BSApp.ERROR_NONE)
            {
                getUICtrl().startLoading();
                // On success, the event info is reloaded before the event admin page is shown, and
                // a loading indicator covers the wait.
                getApp().event_getInfo(__idEvent, true, true, (_event) =>
                {
                    getUICtrl().stopLoading();
                    getUICtrl().showPage_event_admin(false, __idEvent, true);
                });
            }
            else if (_error == BSApp.ERROR_EXISTS) // Duplicate error
            {
                UnityEngine.Debug.LogError("Division already exists!");
                // A duplicate reported by the server is shown as an error on the id field, not as
                // a popup.
                getView().setFieldError("id_division", "division_add_form_error_division_exists");
                __item.setId(""); // Reset ID so user can override it
            }
            else
            {
                getUICtrl().popupInformation("division_add_popup_error_title", "division_add_popup_error_content");
            }
        });
    }
}
