using System.Collections.Generic;

/// <summary>
/// Controller for scoring one game. It scores through at most one scoring operator, the one held by
/// the view.
/// </summary>
public class BSScoringSingleGameController : BSAdminAppScreenPageContentCtrl
{
    #region Functions generic

    public BSScoringSingleGameController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) { }

    /// <summary>
    /// The the view of this screen.
    /// </summary>
    protected BSScoringSingleGameView getView() 
    {
        return __view as BSScoringSingleGameView;
    }

    /// <summary>
    /// Get the screen code of the screen managed by this controller.
    /// </summary>
    /// <returns></returns>
    public override string getScreenCode()
    {
        return "page_scoring_singlegame";
    }

    /// <summary>
    /// Get the title of the topbar for this screen. If it's empty, the topbar won't show.
    /// </summary>
    /// <returns></returns>
    public override string getTopbarTitle()
    {
        return getApp().getCurrentEventName();
    }

    /// <summary>
    /// Open the screen with the param as input.
    /// </summary>
    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initHeaders("");
        getView().showScreen();
        __app.onScreenOpened(getScreenCode(), "");
        reloadContent(false);
    }

    /// <summary>
    /// Reload the content. Let the UI handle the failing error. (Show a popup or whatever)
    /// </summary>
    protected override void reloadContentRaw(bool _manualReload = false)
    {
        // Hidden first so the previous heat does not stay on screen while the next one loads. Only
        // a non-null heat in the callback fills it again.
        getView().hideHeat();
        getApp().heat_getNextToScore(getUICtrl().getSelectedEvent(), _manualReload, false, reloadContent_back);
    }

    /// <summary>
    /// Reload the content : called back.
    /// </summary>
    protected void reloadContent_back(BSEventMgtHeat _heat)
    {
        // Runs before the view check, so the reload is marked done even when the screen was closed
        // before the callback arrived.
        reloadDone();

        // The callback can come back after the view is gone; nothing is touched then.
        if (!isViewInit())
        {
            return;
        }

        if (_heat != null)
        {
            getView().setHeat(getUICtrl().getSelectedEvent(), _heat);
        }
        else
        {
            // With no heat, the heat area stays hidden and the failure is only logged.
            UnityEngine.Debug.LogError("No heat found!!");
        }
    }

    /// <summary>
    /// Get the current active heat for the given index.
    /// If no operating divisions, null.
    /// </summary>
    /// <param name="_atIndex">At index.</param>
    public BSEventMgtHeat getActiveHeat(int _atIndex = 0)
    {
        List<BSEventMgtHeat> tmpHeats = getOperatingHeats();

        // The bounds are checked before sorting, so an empty list gives null for any index,
        // including 0.
        if (_atIndex < 0 || _atIndex >= tmpHeats.Count)
        {
            return null;
        }
        else
        {
            // Sort them by "activity". "Active" stuff first.
            tmpHeats.Sort(
                delegate (BSEventMgtHeat a, BSEventMgtHeat b)
                {
                    // This sorts the fresh list built by getOperatingHeats in place, so the index
                    // is taken from the "active first" order.
                    return a.CompareActive(b);
                });

            return tmpHeats[_atIndex];
        }
    }

    /// <summary>
    /// Get the list of heats that are currently managed in the device.
    /// </summary>
    public List<BSEventMgtHeat> getOperatingHeats()
    {
        List<BSEventMgtHeat> retVal = new List<BSEventMgtHeat>();

        List<BSAdminAppScoringCtrl> tmpOps = getScoringOperators(false);

        for (int i = 0; i < tmpOps.Count; i++)
        {
            BSEventMgtHeat tmpHeat = tmpOps[i].getHeat();
            if (tmpHeat != null)
            {
                retVal.Add(tmpHeat);
            }
        }

        return retVal;
    }

    /// <summary>
    /// Get the list of active operating scoring controllers.
    /// </summary>
    public List<BSAdminAppScoringCtrl> getScoringOperators(bool _saveStatus = false)
    {
        List<BSAdminAppScoringCtrl> retVal = new List<BSAdminAppScoringCtrl>();

        // Only the view's single scoring component is collected, so the list holds zero or one
        // entry.
        if (getView().m_scoring != null)
        {
            retVal.Add(getView().m_scoring.getScoring());
        }

        return retVal;
    }

    /// <summary>
    /// Get the active operating divisions.
    /// </summary>
    public JSONObject getActiveOperating()
    {
        BSEventMgtHeat tmpHeat = getActiveHeat(0);

        JSONObject retVal = new JSONObject();
        if (tmpHeat != null)
        {
            BSDelegationHeatInfo tmpInfo = new BSDelegationHeatInfo();
            tmpInfo.initFromHeat(tmpHeat);

            // The "current" field is set only when a heat exists; otherwise an empty object is
            // returned.
            retVal.AddField("current", tmpInfo.exportToJSON());
        }

        return retVal;
    }

    /// <summary>
    /// Get the IDS for the operating heats.
    /// </summary>
    /// <param name="_addDivisionId">If set to <c>true</c> add division identifier.</param>
    public List<string> getOperatingHeatsIds(bool _addDivisionId = true)
    {
        List<string> retVal = new List<string>();

        List<BSEventMgtHeat> tmpHeats = getOperatingHeats();

        for (int i = 0; i < tmpHeats.Count; i++)
        {
            string tmpId = tmpHeats[i].getId();
            if (_addDivisionId)
            {
                // Division "d1" and heat "h7" give "d1;h7".
                tmpId = tmpHeats[i].getDivisionId() + ";" + tmpId;
            }

            retVal.Add(tmpId);
        }

        return retVal;
    }

    #endregion
}
