/*
 * Controller for the round results page of the selected event, division and round. Opening takes
 * the round from the UI, builds the title, adds a settings button and loads session results.
 * processItems works out which data columns exist (total, one per counted run or session, and need
 * values) and keeps the selected column valid, and the view cycles the shown column through
 * onBtnChangeDataType. The settings menu offers a tab-separated export that fetches the results
 * again and writes rank, name, an optional team group and every available column for each
 * participant. __dataAvailable is shared by column cycling, labels and export.
 */
using UnityEngine;
using System.Collections.Generic;

public class BSEventRoundResultsController : BSAdminAppScreenPageListCtrl
{
    public const string ACTION_EXPORT_EXCEL = "export_excel";

    protected string __shortName;
    protected string __selectedData = ""; //selected data type to show
    protected List<string> __dataAvailable = new List<string>(); //available data types

    //----------------------------------------------------------------------
    // Setup

    public BSEventRoundResultsController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    protected BSEventRoundResultsView getView()
    {
        return __view as BSEventRoundResultsView;
    }

    public override string getScreenCode()
    {
        return "page_event_round_results";
    }

    public override string getTopbarTitle()
    {
        return __shortName;
    }

    //----------------------------------------------------------------------
    // Reloading

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        BSEventMgtAction_round round = getUICtrl().getSelectedRoundObject();
        // Without a selected round the page is not opened and no content loads.
        if (round == null)
        {
            Debug.LogError("[BSEventHeatsController] Current round is null!!");
            return;
        }
        __shortName = round.getRoundName() + " - " + ISLocalization.Localize("common_round_name_results", "");
        __id = round.getId();

        // The chosen column persists across openings of this controller; it starts at total only
        // when it has never been set.
        if(ISString.IsEmpty(__selectedData))
            __selectedData = "total";

        initHeaders("");
        getUICtrl().initTopBarActionBtnWithCallback(BSTopBarController.BtnAction.SettingsRight, openSettings, "right");
        getView().open();
        __app.onScreenOpened(getScreenCode(), __id);
        reloadContent(false);
    }

    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // Emptying the list also drops the view's header, so processItems adds a fresh one with
        // the current label.
        getView().emptyList();
        getApp().round_getSessionResults(getUICtrl().getSelectedEvent(), getUICtrl().getSelectedEventDivision(), __id, _manualReload, reloadContent_back<BSEventMgtSessionParticipantResult>);
	}
    
    public void refresh()
    {
        // The view's timeToRefresh calls this; it does nothing once the view is gone.
        if (!isViewInit())
            return;

        float scrollPos = getView().getScrollPosition();
        reloadContentRaw(false);
        getView().setScrollPosition(scrollPos);
    }

    protected override void afterReload<T>(List<T> _items)
    {
        getView().changeDataType(__selectedData);
        getView().startRefresh();
    }

    protected int getNbRunsToCount(List<BSEventMgtSessionParticipantResult> _items)
    {
        // The run count and calc type are read from the first row only and are taken as common to
        // the round. An empty list gives 0 for both, so only total is offered.
        if (_items.Count > 0)
            return _items[0].getNbScoresToCount();
        return 0;
    }

    protected int getCalcType(List<BSEventMgtSessionParticipantResult> _items)
    {
        if (_items.Count > 0)
            return _items[0].getCalc();
        return 0;
    }

    protected bool isAdvancing(List<BSEventMgtSessionParticipantResult> _items)
    {
        // Any row whose advance status is not -1 counts as advancing.
        const int kAdvanceStatus_notAdvancing = -1;
        for (int i = 0; i < _items.Count; i++)
        {
            if(_items[i].getAdvanceStatus() != kAdvanceStatus_notAdvancing)
                return true;
        }
        return false;
    }

    protected bool showNeed(List<BSEventMgtSessionParticipantResult> _items)
    {
        for (int i = 0; i < _items.Count; i++)
        {
            if(_items[i].getNeed1() > 0)
                return true;
        }
        return false;
    }

    protected bool showTeamGroup(List<BSEventMgtSessionParticipantResult> _items)
    {
        for(int i=0; i<_items.Count; i++)
        {
            if (!ISString.IsEmpty(_items[i].getTeamGroup()))
                return true;
        }
        return false;
    }

    protected override List<T> processItems<T>(List<T> _items)
    {
        // The casts assume T is BSEventMgtSessionParticipantResult, which is the type
        // reloadContentRaw requests.
        int nbRunsToCount = getNbRunsToCount(_items as List<BSEventMgtSessionParticipantResult>);
        bool isAdvancing = this.isAdvancing(_items as List<BSEventMgtSessionParticipantResult>);
        bool showNeed = this.showNeed(_items as List<BSEventMgtSessionParticipantResult>);
        int calc = getCalcType(_items as List<BSEventMgtSessionParticipantResult>);
        initDataAvailable(nbRunsToCount, isAdvancing, showNeed, calc);

        // If the new results lack the column chosen before, for example result_3 when only two
        // runs count, the view falls back to total.
        if(!__dataAvailable.Contains(__selectedData))
            __selectedData = "total";

        getView().addHeader();
        return _items;
    }

    protected override void onItemClickedRaw(BSObject _item, bool _saveHistory = true)
    {
        BSEventMgtSessionParticipantResult result = _item as BSEventMgtSessionParticipantResult;
        if (result != null)
        {
            BSUser user = result.getUser();
            if (user != null)
                getUICtrl().showPage_user_home(user);
        }
    }

    public string getSelectedData()
    {
        return __selectedData;
    }

    protected void initDataAvailable(int _nbScoresToCount, bool _isAdvancing, bool _showNeed, int _calc)
    {
        __dataAvailable.Clear();
        __dataAvailable.Add("total");
        // Example: 2 counted runs with calc 0 give total, result_0 and result_1; with calc 3 they
        // become session_0 and session_1. need_2 is added only together with need_1, and only when
        // some row advances.
        for(int i=0; i<_nbScoresToCount; i++)
        {
            string prefix = "result_";
            if (_calc == 1 || _calc == 3)
                prefix = "session_";   //static events do not have any count run, but the suffix is "session_" instead od "result_"

            __dataAvailable.Add(prefix + i);
        }

        if(_showNeed)
        {
            __dataAvailable.Add("need_1");
            if (_isAdvancing)
                __dataAvailable.Add("need_2");
        }
    }

    public void onBtnChangeDataType()
    {
        // Cycles to the next column and wraps to the first. Example: with total, result_0 and
        // result_1, the value result_1 wraps back to total.
        int index = ISUtils.FindInArray(__dataAvailable, __selectedData);
        index++;
        if (index >= __dataAvailable.Count)
            index = 0;
        __selectedData = __dataAvailable[index];
        getView().changeDataType(__selectedData);
    }

    public string getDataLabel(string _type)
    {
        string key = "common_round_result_data_" + _type;

        string label = "";
        // Run columns are labelled from their index rather than a fixed key. A judged round uses
        // the judging rules' category name; otherwise the localized prefix is used with the
        // 1-based run number put in place of %v. Example: result_0 gives runIndex 0 and shows 1.
        if (key.StartsWith("common_round_result_data_result_")
            || key.StartsWith("common_round_result_data_session_"))
        {
            string prefix = key.StartsWith("common_round_result_data_result_") ? "common_round_result_data_result_" : "common_round_result_data_session_";
            int runIndex = ISString.ParseInt(key.Replace(prefix, ""));
            
            BSEventMgtAction_round round = getUICtrl().getSelectedRoundObject();
			if(round != null && round.isJudging())
            {
                BSEventMgtScoringRules_judging rules = round.getRules_judging();
                if (rules != null)
                    label = rules.getRunCategoryName(runIndex);
            }

            if(ISString.IsEmpty(label))
                label = ISLocalization.LocalizeAndReplace(prefix, runIndex+1, "%v");
        }
        else
        {
            // Other types, such as total or need_1, map straight to a localization key.
            label = ISLocalization.Localize(key);
        }
        return label;
    }
    //----------------------------------------------------------------------
    // Export as excel
    
    public void openSettings()
    {
        Dictionary<string, string> options = new Dictionary<string, string>();
        options.Add(ACTION_EXPORT_EXCEL, ISLocalization.Localize("event_rounds_menu_selection_action_export_excel"));
        // Only one action exists; a cancelled popup or any other choice does nothing.
        getUICtrl().popupInputDropDown("event_rounds_menu_selection_title", "event_rounds_menu_selection_field", options, "", (bool _ok, string _action) =>
        {
            if(_ok)
            {
                if (_action == ACTION_EXPORT_EXCEL)
                    exportResultsToExcel();
            }
        });
    }
    
    protected void exportResultsToExcel()
    {
        string[] extensions = new string[] { "csv" };
        // The lower-cased page title, made path safe, is the suggested file name, and the chosen
        // folder is remembered for the next export.
        string defaultFileName = ISUtils.MakePathSafe(__shortName.ToLower());
        BSFileExplorer.SaveFileWindow(getApp().cache_getPathExportResults(), defaultFileName, (bool _okFile, string _fullPath) =>
        {
            if(_okFile) //save results
            {
                getApp().cache_setPathExportResults(ISUtils.ExtractPath(_fullPath));
                doExport(_fullPath);
            }
        },
        extensions);
    }

    protected void doExport(string _destination)
    {
        startLoading();
        // The results are fetched again instead of being taken from the list. The loading state
        // stays on until the file is written.
        getApp().round_getSessionResults(getUICtrl().getSelectedEvent(), getUICtrl().getSelectedEventDivision(), __id, false, (List<BSEventMgtSessionParticipantResult> _items) =>
        {
            List <List<string>> data = new List<List<string>>();

            bool showTeamGroup = this.showTeamGroup(_items);
            // The header and every row are built in the same order: rank, name, team group only
            // when some row has one, then one cell per available column. This keeps each cell
            // under its label.
            List<string> headers = new List<string>()
            {
                ISLocalization.Localize("common_round_result_data_rank"),
                ISLocalization.Localize("common_round_result_data_name")
            };

            if (showTeamGroup)
                headers.Add(ISLocalization.Localize("common_round_result_data_tag"));
            
            for (int i = 0; i < __dataAvailable.Count; i++)
                headers.Add(getDataLabel(__dataAvailable[i]));

            data.Add(headers);
            for (int i = 0; i < _items.Count; i++)
            {
                List<string> row = new List<string>();
                row.Add(_items[i].getRank().ToString());
                row.Add(_items[i].getName());

                if (showTeamGroup)
                    row.Add(_items[i].getTeamGroup());

                for (int j = 0; j < __dataAvailable.Count; j++)
                    row.Add(_items[i].getScoreStr(__dataAvailable[j]));

                data.Add(row);
            }
            // The file is offered with a csv extension, but its cells are separated by tabs.
            ISUtils.WriteCSV(_destination, data, '\t');
            stopLoading();
        });
    }
}
