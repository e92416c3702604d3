/*
 * Edits one tour division. On open, the division comes from the screen params, or is a new one
 * when none is passed, and it is written back into the screen history before the view fills the
 * form from it. Submitting the form sends the division's id and the form values to the app. The
 * top-bar delete button asks for confirmation, then deletes the division by id. Both operations go
 * back to the previous screen on success and show a popup on failure.
 */
using System.Collections.Generic;

public class BSTourDivisionEditController : BSAdminAppScreenPageFormCtrl
{
    #region Constants

    public const string PARAM_ITEM = "item";

    #endregion

    #region Functions generic

    public BSTourDivisionEditController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

    /// <summary>
    /// Get the screen code of the screen managed by this controller.
    /// </summary>
    /// <returns></returns>
    public override string getScreenCode()
    {
        return "page_tour_division_edit";
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // When the params carry no item, a new empty division is edited instead, and that instance
        // becomes __item.
        BSTourDivision tmpItem = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSTourDivision : new BSTourDivision();
        updateParams(tmpItem);
    }

    protected void updateHistoryParams()
    {
        // Stores the item in the current screen's history params, so a later reopen of this screen
        // gets the same division object.
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, __item);
    }

    protected void updateParams(BSTourDivision _item)
    {
        __item = _item;
        updateHistoryParams();
    }

    /// <summary>
    /// Open the screen with the param as input.
    /// </summary>
    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        // Params must be read first because initForObject below fills the view from __item, which
        // this call sets.
        initFromParams(_params);
        initHeaders("");
        getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");

        initAdditionalTopBarActions();
        getView().initForObject(__item);
    }

    #endregion

    #region Top bar

    /// <summary>
    /// Initializes additional top bar actions when the screen is open.
    /// </summary>
    public override void initAdditionalTopBarActions()
    {
        // Add a 'delete' button
        getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Delete, onBtnDelete, "right");
    }

    public void onBtnDelete()
    {
        getUICtrl().popupQuestion(
            "tour_division_menu_delete_confirm_title",
            "tour_division_menu_delete_confirm_content",
            delegate (bool _ok) {
                if (_ok)
                {
                    // Delete the object
                    getApp().tour_deleteDivision(
                        __item.getId(),
                        delegate (int _error) {
                            // Success closes the editor. Error -3 shows the generic failure text,
                            // and every other error shows the message about stops.
                            if (_error == BSApp.ERROR_NONE)
                            {
                                gotoPreviousScreen();
                            }
                            else if (_error == -3)
                            {
                                getUICtrl().popupInformation("tour_division_menu_delete_popup_error_title", "tour_division_menu_delete_popup_error_content_other");
                            }
                            else
                            {
                                getUICtrl().popupInformation("tour_division_menu_delete_popup_error_title", "tour_division_menu_delete_popup_error_content_stops");
                            }
                        }
                    );
                }
            }
        );
    }

    #endregion

    #region Form Utils

    /// <summary>
    /// Apply changes in the form.
    /// </summary>
    protected override void applyChanges(Dictionary<string, string> _values)
    {
        // The form values are passed unchanged. On any error the editor stays open and only a
        // popup is shown.
        getApp().tour_editDivision(
            __item.getId(),
            _values,
            delegate(int _error)
            {
                if (_error == BSApp.ERROR_NONE)
                {
                    gotoPreviousScreen();
                }
                else
                {
                    getUICtrl().popupInformation("tour_division_edit_popup_error_title", "tour_division_edit_popup_error_content");
                }
            }
        );
    }

    #endregion
}
