/*
 * Lists the root organization's division templates and lets the user toggle a selection of them.
 * All selected templates are then created as divisions of one event or tour in a single request.
 * Opening the screen resolves the target id, the organization, the tour flag, an initial selection
 * and optional age class codes from params. These values are mirrored into the UI selection and
 * the screen history. Each template reload replaces __templates and adjusts __selection before the
 * list and the save button are refreshed. Both the save button and canClose go through saveRaw.
 * __dontAskCanClose lets addTemplate leave the screen once without the unsaved-selection prompt.
 */
using System;
using System.Collections.Generic;

public class BSDivisionAddMultiController : BSAdminAppScreenPageListCtrl
{
    public const string PARAM_ID_EVENT = "id_event";
    public const string PARAM_ID_ORGANIZATION = "id_organization";
    public const string PARAM_LIST_DIVISIONS = "list_to_create";
    public const string PARAM_TOUR = "tour";
    public const string PARAM_ID_AGECLASSES = "id_ageclasses";

    /// <summary>
    /// Set only by addTemplate and cleared by the next canClose, so it skips exactly one close
    /// prompt.
    /// </summary>
    protected bool __dontAskCanClose;
    protected bool __tour;
    protected string __idOrg = "";
    /// <summary>
    /// Template ids the user has chosen. Toggled on click, extended by saveTemplates and
    /// createDivisionForIdAgeClass, and cleared after a successful save.
    /// </summary>
    protected List<string> __selection = new List<string>();
    /// <summary>
    /// Templates from the latest load. They are kept between reloads so saveTemplates can tell
    /// which ids are new.
    /// </summary>
    protected List<BSOrganizationTplDivision> __templates = new List<BSOrganizationTplDivision>();
    /// <summary>
    /// Age class codes to preselect on the first template load. Null means there is nothing to
    /// preselect.
    /// </summary>
    protected List<string> __idAgeClassesInit = new List<string>();

    // ----------------------------------------------------------------------------

    public BSDivisionAddMultiController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    // ----------------------------------------------------------------------------

    protected BSDivisionAddMultiView getView()
    {
        return __view as BSDivisionAddMultiView;
    }

    // ----------------------------------------------------------------------------

    public override string getScreenCode()
    {
        return "page_division_add_multi";
    }

    // ----------------------------------------------------------------------------

    protected void initFromParams(Dictionary<string, object> _params)
    {
        string orgId = (_params.ContainsKey(PARAM_ID_ORGANIZATION) ? (_params[PARAM_ID_ORGANIZATION] as string) : getUICtrl().getSelectedOrganization());
        // A missing key gives an empty selection. A value that is not a List<string> gives null.
        List<string> divisionsToCreate = (_params.ContainsKey(PARAM_LIST_DIVISIONS) ? (_params[PARAM_LIST_DIVISIONS] as List<string>) : new List<string>());
        bool isTour = (_params.ContainsKey(PARAM_TOUR) ? (bool)_params[PARAM_TOUR] : false);
        // Without an explicit id, the tour flag decides whether the selected tour or the selected
        // event becomes the target.
        string id = (_params.ContainsKey(PARAM_ID_EVENT) ? (_params[PARAM_ID_EVENT] as string) : (isTour ? getUICtrl().getSelectedTourId() : getUICtrl().getSelectedEvent()));
        List<string> idAgeClasses = (_params.ContainsKey(PARAM_ID_AGECLASSES) ? (_params[PARAM_ID_AGECLASSES] as List<string>) : null);

        updateParams(id, orgId, divisionsToCreate, isTour, idAgeClasses);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_EVENT, __id);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_ORGANIZATION, __idOrg);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_LIST_DIVISIONS, __selection);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_TOUR, __tour);
        getUICtrl().updateCurrentScreenParamsValue(PARAM_ID_AGECLASSES, __idAgeClassesInit);
    }

    protected void updateParams(string _id, string _orgId, List<string> _divisionsToCreate, bool _isTour, List<string> _idAgeClasses)
    {
        __id = _id;
        __idOrg = _orgId;
        // The list from the params is used itself, not a copy, so later toggles change that same
        // list object.
        __selection = _divisionsToCreate;
        __tour = _isTour;
        __idAgeClassesInit = _idAgeClasses;

        // Only one of the tour or event selections is updated, matching the flag that picked the
        // default id.
        if (__tour)
        {
            getUICtrl().setSelectedTour(__id);
        }
        else
        {
            getUICtrl().setSelectedEvent(__id);
        }

        getUICtrl().setSelectedOrganization(__idOrg);

        updateHistoryParams();
    }


    // ----------------------------------------------------------------------------

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);
        initHeaders();

        getView().open();

        // The content stays hidden until the templates arrive in reloadContent_back.
        getView().showContent(false);

        __app.onScreenOpened(getScreenCode(), __id);

        reloadContent(_fromReload);
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // Templates always come from the root organization, not from __idOrg.
        getApp().org_getListTplDivision(getApp().getRootIdOrganization(), reloadContent_back<BSOrganizationTplDivision>);
    }
    protected override void reloadContent_back<T>(List<T> _items)
    {
        // Marks the reload as done before the view check, so an early return still ends the
        // reload.
        reloadDone();

        // If the view is no longer initialised, for example because the screen was left during the
        // request, the result is dropped.
        if (!isViewInit()) return;

        getView().showContent(true);

        List<BSOrganizationTplDivision> divisions = _items as List<BSOrganizationTplDivision>;
        // Templates must be stored before preselection, because createDivisionForIdAgeClass
        // searches __templates.
        saveTemplates(divisions);

        if (__idAgeClassesInit != null)
        {
            for (int i = 0; i < __idAgeClassesInit.Count; i++)
            {
                // Each matching template is selected.
                createDivisionForIdAgeClass(__idAgeClassesInit[i]);
            }
        }

        // Clearing the codes and saving history means a later reload or a return to this screen
        // does not preselect them again.
        __idAgeClassesInit = null;
        updateHistoryParams();

        refreshListTemplates();
        refreshSelection();

        // Without template-editing rights there is no Add button and no automatic jump to template
        // creation.
        if (BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates))
        {
            getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.Add, addTemplate);

            if (__templates.Count == 0)
            {
                // An organization with no templates is sent straight to the template creation
                // page.
                addTemplate();
            }
        }
    }

    protected void saveTemplates(List<BSOrganizationTplDivision> _templates)
    {
        // Snapshot of the previous template ids, so the new list can be compared against it.
        List<string> beforeIdList = new List<string>();
        for (int i = 0; i < __templates.Count; i++)
        {
            beforeIdList.Add(__templates[i].getId());
        }

        __templates.Clear();
        for (int i = 0; i < _templates.Count; i++)
        {
            __templates.Add(_templates[i]);
        }

        List<string> addedIds = new List<string>();
        for (int i = 0; i < __templates.Count; i++)
        {
            string id = __templates[i].getId();
            if (!beforeIdList.Contains(id))
            {
                addedIds.Add(id);
            }
        }

        // Only a single new template is auto-selected. If {a, b} becomes {a, b, c}, then c is
        // selected. On the first load every id is new, so one template is selected only when
        // exactly one is loaded.
        if (addedIds.Count == 1 && !__selection.Contains(addedIds[0]))
        {
            __selection.Add(addedIds[0]);
        }
    }

    protected void createDivisionForIdAgeClass(string _idAgeClass)
    {
        // Only the first template whose sport code equals the given code is selected. Codes with
        // no match are ignored.
        for (int i = 0; i < __templates.Count; i++)
        {
            if (__templates[i].getDivisionSportCode() == _idAgeClass)
            {
                if (!__selection.Contains(__templates[i].getId())) __selection.Add(__templates[i].getId());
                return;
            }
        }
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        // Only template rows toggle the selection; clicks on other object types do nothing.
        if (_item.getObjectType() == "OrganizationTplDivision")
        {
            string divisionId = _item.getId();
            if (__selection.Contains(divisionId))
            {
                __selection.Remove(divisionId);
            }
            else
            {
                __selection.Add(divisionId);
            }

            refreshSelection();
        }
    }

    protected void refreshSelection()
    {
        getView().selectMulti(__selection);

        // save btn
        getView().setSaveStatus(__selection.Count > 0);
    }

    protected void refreshListTemplates()
    {
        // The scroll position is read before the list is emptied and restored after it is
        // refilled, so a refresh does not jump to the top.
        float pos = getView().getScrollPosition();

        getView().emptyList();
        getView().addItems(__templates);

        getView().setScrollPosition(pos);
    }

    //
    // SAVE
    //
    public void save()
    {
        // With nothing selected, save does nothing, in line with the disabled button.
        if (__selection.Count == 0) return;

        // Only a successful save navigates away. On failure saveRaw has already shown an error
        // popup and the screen stays.
        saveRaw((_error) =>
        {
            if (_error == BSApp.ERROR_NONE)
            {
                if (__tour)
                {
                    getUICtrl().showPage_tour_divisions(false);
                }
                else
                {
                    getUICtrl().showPage_event_divisions(false);
                }
            }
        });
    }

    public override void canClose(Action<bool> _callback)
    {
        // The flag is reset before answering, so the next close asks again.
        if (__dontAskCanClose)
        {
            __dontAskCanClose = false;
            ISEventProcessor.QueueEvent(_callback, true);
            return;
        }

        // A pending selection prompts the user. Answering yes saves and allows the close only if
        // the save succeeded. Answering no allows the close and drops the selection.
        if (__selection.Count > 0)
        {
            getUICtrl().popupQuestion("division_add_multi_popup_title", "division_add_multi_popup_ask_before_close", (_ok) =>
            {
                if (_ok)
                {
                    saveRaw((_errorSave) =>
                    {
                        ISEventProcessor.QueueEvent(_callback, _errorSave == BSApp.ERROR_NONE);
                    });
                }
                else
                {
                    ISEventProcessor.QueueEvent(_callback, true);
                }
            }, "", false);
        }
        else
        {
            ISEventProcessor.QueueEvent(_callback, true);
        }
    }

    //
    // PROTECTED SAVE 
    //
    protected void saveRaw(Action<int> _callback)
    {
        // Divisions are built in template order. Selected ids that are not in __templates produce
        // no division.
        List<BSDivisionObjectStatus> divisionsToCreate = createDivisionsFromSelection();

        getApp().admin_addEventDivisionMulti(__id, divisionsToCreate, (_error) =>
        {
            if (_error == BSApp.ERROR_NONE)
            {
                // Clearing the selection after success also stops canClose from prompting again.
                __selection.Clear();
                refreshSelection();
            }
            else
            {
                getUICtrl().popupInformation("division_add_multi_popup_title", "division_add_multi_popup_error_save");
            }
            // The callback runs on both success and failure, after any error popup.
            _callback.Invoke(_error);
        }, __tour);
    }

    protected List<BSDivisionObjectStatus> createDivisionsFromSelection()
    {
        List<BSDivisionObjectStatus> divisionsToCreate = new List<BSDivisionObjectStatus>();

        for (int i = 0; i < __templates.Count; i++)
        {
            if (__selection.Contains(__templates[i].getId()))
            {
                BSDivisionObjectStatus division = createDivisionFromTemplate(__templates[i]);
                divisionsToCreate.Add(division);
            }
        }

        return divisionsToCreate;
    }

    protected BSDivisionObjectStatus createDivisionFromTemplate(BSOrganizationTplDivision _template)
    {
        BSDivisionObjectStatus div = null;

        // The tour flag decides whether each template becomes a tour division or an event division
        // for __id.
        if (__tour)
        {
            div = new BSTourDivision(__id, _template);
        }
        else
        {
            div = new BSEventDivision(__id, _template);
        }

        return div;
    }

    public void addTemplate()
    {
        if (!BSAdminApp.CanPerformAction(BSAdminApp.CustoAction.CanEditTemplates)) return;

        // The flag is set before navigating so the close prompt is skipped. The history is saved
        // so this screen reopens with the current selection.
        __dontAskCanClose = true;
        updateHistoryParams();
        getUICtrl().showPage_org_tplDivision_add(getUICtrl().getSelectedOrganization());
    }
}
