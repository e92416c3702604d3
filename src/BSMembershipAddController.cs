/*
 * Params supply a parent organisation id, an edit flag, a membership item and a page name.
 * updateParams stores them, selects the parent organisation when one is set, and writes them back
 * to history. On open, the title is chosen from the edit flag. loadItem then builds a new
 * BSMembership for the parent when none was passed and initialises the form with it. applyChanges
 * sends the form values to the add or edit call, and manageApplyReturn goes back a screen on
 * success or shows an error popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Form screen that both creates and edits a membership, switched by the is_edit param.
/// </summary>
public class BSMembershipAddController : BSAdminAppScreenPageFormCtrl
{

    public const string PARAM_ID_PARENT = "id_parent";
    public const string PARAM_IS_EDIT = "is_edit";
    public const string PARAM_ITEM = "item";
    public const string PARAM_PAGE = "page";

    protected bool __isEdit;
    protected string __idParent = "";
    protected string __page = "";

    public BSMembershipAddController(BSApp _app, BSAppUI _uiCtrl)
        : base(_app, _uiCtrl) { }

    public override string getScreenCode()
    {
        return "page_membership_add";
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        string idParent = _params.ContainsKey(PARAM_ID_PARENT) ? _params[PARAM_ID_PARENT] as string : getUICtrl().getSelectedOrganization();
        // The is_edit param must hold a boxed bool, or this cast throws.
        bool isEdit = _params.ContainsKey(PARAM_IS_EDIT) ? (bool)_params[PARAM_IS_EDIT] : false;
        // An item of another type becomes null, which later yields a new membership.
        BSMembership item = _params.ContainsKey(PARAM_ITEM) ? _params[PARAM_ITEM] as BSMembership : null;
        string page = _params.ContainsKey(PARAM_PAGE) ? _params[PARAM_PAGE] as string : "";

        updateParams(idParent, isEdit, item, page);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_PARENT, __idParent);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_IS_EDIT, __isEdit);
        // The item object itself is stored in history.
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ITEM, __item);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_PAGE, __page);
    }

    protected void updateParams(string _idParent, bool _isEdit, BSMembership _item, string _page)
    {
        __idParent = _idParent;
        __isEdit = _isEdit;
        __item = _item;
        __page = _page;

        // An empty parent id leaves the selected organisation unchanged.
        if (!ISString.IsEmpty(__idParent))
        {
            getUICtrl().setSelectedOrganization(__idParent);
        }
        
        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        // The title key depends only on the edit flag.
        getUICtrl().setTopBarTitle(__isEdit ? "membership_add_topbar_title_edit" : "membership_add_topbar_title_add");

        getView().showScreen();

        __app.onScreenOpened(getScreenCode());

        loadItem();
    }

    protected void loadItem()
    {
        // loadAdditionalData runs this callback synchronously, so the form is initialised before
        // loadItem returns.
        loadAdditionalData((_moreData) => {

            if (__item == null)
            {
                __item = new BSMembership(__idParent);
            }

            getView().initForObject(__item, !__isEdit, "", false, __page, _moreData);
        });
    }

    protected void loadAdditionalData(System.Action<Dictionary<string, object>> _callback)
    {
        // The extra data is an empty dictionary, handed straight to the callback.
        Dictionary<string, object> moreData = new Dictionary<string, object>();
        _callback(moreData);
    }

    protected override void applyChanges(Dictionary<string, string> _values)
    {
        if (!__isEdit)
        {
            // Add mode creates a new membership. Edit mode below updates the membership with
            // __item's id.
            getApp().registration_addMembership(_values, manageApplyReturn);
        }
        else
        {
            getApp().registration_editMembership(__item.getId(), _values, manageApplyReturn);
        }
    }

    protected void manageApplyReturn(int _error)
    {
        // Any error code other than ERROR_NONE shows the popup and leaves the form open.
        if (_error == BSApp.ERROR_NONE)
        {
            gotoPreviousScreen();
        }
        else
        {
            getUICtrl().popupInformation("membership_add_popup_error_title", "membership_add_popup_error_content");
        }
    }
}
