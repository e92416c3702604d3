/*
 * Serves as the shared base for the app's UI controller: it wraps the optional top-bar and menu
 * controllers, opens the common popups by building a named parameter dictionary for each, and
 * keeps a dictionary of selected ids (user, tour, event, division, round, spot) that decides what
 * screens show. Selecting a new top-level id clears the others and may snapshot the previous set,
 * and addScreenToHistory attaches that snapshot plus a screen counter to the next history entry,
 * so showScreenFromHistory and onTopBarClose can restore the selection or skip back across it.
 * Static helpers cover safe-area margins, jersey colours, remote image checks, log capture to a
 * file and localized formatting of versions, names, sports and age classes. The header controllers
 * exist only after createScreenControllers has run and only for assigned views, so every wrapper
 * here checks for them first.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using BelsaNix; // S3Image

using ISShared; // ISUtils...
using ISPluginCommon;

/// <summary>
/// Main abstract class for the user interface of the application. Handles
/// the menu and the top bar. Handles the history of opened screens.
/// </summary>
public abstract class BSAppUI : ISUIController
{
    /// <summary>
    /// Fallback top margin returned by GetTopSafeAreaMargin when the measured gap is negative, or
    /// zero on an iPhone player; unlike a measured gap it is returned without rescaling.
    /// </summary>
    public const float SAFEAREA_MARGIN = 76.76162f;
    
    //////////////////////////////////////
    // POPUP COMMON ID
    //////////////////////////////////////
    public const string POPUP_QUESTION = "popup_question";
    /// <summary>
    /// These ids are the keys handed to openPopup by the popup helpers below; each helper pairs one
    /// id with the parameter names that popup reads, such as text, callback, config, or config_1
    /// and config_2.
    /// </summary>
    public const string POPUP_INFORMATION = "popup_information";
    public const string POPUP_INPUT_DATE = "popup_input_date";
    public const string POPUP_INPUT_TEXT = "popup_input_text";	
    public const string POPUP_INPUT_TEXT2 = "popup_input_text2";	
    public const string POPUP_INPUT_DROPDOWN = "popup_input_dropdown";	
    public const string POPUP_INPUT_DROPDOWN_TEXT = "popup_input_dropdown_text";	
    public const string POPUP_INPUT_DROPDOWN2 = "popup_input_dropdown2";	
    public const string POPUP_INPUT_COLORLIST = "popup_input_colorlist";	
    public const string POPUP_INPUT_COLORPICKER = "popup_input_colorpicker";	
    public const string POPUP_INPUT_COLORPICKERFREE = "popup_input_colorpicker_free";	

    //////////////////////////////////////
    // Popup prefab controllers
    //////////////////////////////////////
    public BSPopupInputScore m_popupInputScore;
    /// <summary>
    /// The five popups in this group are shown directly through show(params) instead of openPopup,
    /// which is why getOpenedPopup and hideAll check them here besides calling the base; any of
    /// them may be left unassigned.
    /// </summary>
    public BSPopupInputTricksScore m_popupInputTricksScore;
    public BSPopupHelp m_popupHelp;
    public BSPopupUploadImage m_popupUploadImage;
    public BSPopupWorkoutInfo m_popupWorkoutInfo;

    //////////////////////////////////////
    // Header controllers
    //////////////////////////////////////
    public BSTopBarView m_TopBarView;
    /// <summary>
    /// Assigning a view here is what makes createHeaderControllers build the matching controller; a
    /// null view leaves the controller null, and the top-bar or menu wrappers below then do nothing
    /// and return 0 or false.
    /// </summary>
    public BSMenuView m_MenuView;
    
    //////////////////////////////////////
    // Default picture for profiles
    //////////////////////////////////////
    public GameObject m_loadingFilter;
    /// <summary>
    /// Status text under the loading filter; startLoading and stopLoading empty it, and
    /// setLoadingStatus writes to it only while m_loadingFilter is active.
    /// </summary>
    public BSText m_loadingStatus;
    /// <summary>
    /// Returned through the static GetDefaultBannerPic and GetDefaultProfilePic; the organizer and
    /// competition sprites are optional and fall back to m_defaultProfilePic when unset.
    /// </summary>
    public Sprite m_defaultBannerPic;
    public Sprite m_defaultProfilePic;	
    public Sprite m_defaultProfilePicOrganizer;	
    public Sprite m_defaultProfilePicCompetition;	

    //////////////////////////////////////
    // Top bar controller
    //////////////////////////////////////
    protected BSTopBarController __topBarCtrl;
    
    //////////////////////////////////////
    // Menu controller
    //////////////////////////////////////
    protected BSMenuController __menuCtrl;

    /// <summary>
    /// Forwarded unchanged as the last argument of BSMenuController.openMenu on every showMenu
    /// call.
    /// </summary>
    public bool m_alwaysShowBottomMenu;

    //////////////////////////////////////
    // Selected organization
    //////////////////////////////////////
    protected string __selectedOrganization = "";
    /// <summary>
    /// Written only by setSelectedSport, which also switches the localization context, so assigning
    /// the field directly would leave translations on the previous sport's context.
    /// </summary>
    protected BSApp.Sport __selectedSport;

    //////////////////////////////////////
    // WW selectionned ids
    //////////////////////////////////////
    protected Dictionary<string, string> __selectedIds = new Dictionary<string, string>();
    
    //////////////////////////////////////
    // Log variables
    //////////////////////////////////////
    protected string __logFileName = "";

    //////////////////////////////////////
    // Screen history
    //////////////////////////////////////
    protected const string SELECTED_SIZE = "--history--";
    /// <summary>
    /// Keys of __selectedIds. Setting any of these keys except event_division, event_round and
    /// tour_division through setSelectedId clears the whole dictionary first; those three are added
    /// next to the current top-level id. SELECTED_SIZE is not a selection but the entry under which
    /// addScreenToHistory stores the screen counter, which is why id scans skip it.
    /// </summary>
    protected const string SELECTED_ID_USER = "user";
    protected const string SELECTED_ID_ORG = "org";
    protected const string SELECTED_ID_TOUR = "tour";
    protected const string SELECTED_ID_TOUR_DIVISION = "tour_division";
    protected const string SELECTED_ID_EVENT = "event";
    protected const string SELECTED_ID_EVENT_DIVISION = "event_division";
    protected const string SELECTED_ID_EVENT_ROUND = "event_round";
    protected const string SELECTED_ID_SPOT = "spot";
    /// <summary>
    /// Counts screens pushed since the last id snapshot: addScreenToHistory increments it or resets
    /// it to 0 when it stores a snapshot, showScreenFromHistory decrements it or restores it from a
    /// snapshot, and onTopBarClose pops that many entries before going back.
    /// </summary>
    protected int __historySizeInId = 0;
    /// <summary>
    /// Non-null only between a setSelectedId call that replaced a non-empty top-level id and the
    /// next addScreenToHistory, which consumes the snapshot and sets this back to null.
    /// </summary>
    protected Dictionary<string, string> __idsToSave = null;

    protected int __nbVideoAdViewed;

    //////////////////////////////////////
    // Sign
    //////////////////////////////////////
    public abstract void showPage_signIn(bool _autoSubmit=true, int _error=0, bool _saveCallback=false);
    
    //////////////////////////////////////
    // User home
    //////////////////////////////////////
    public abstract void showPage_user_home(BSUser _user = null);

    /// <summary>
    /// Hides the base GetInstance with the narrower type; the as cast yields null instead of
    /// throwing when the registered controller is not a BSAppUI, so callers get null both when no
    /// controller exists and when it has another type.
    /// </summary>
    public static new BSAppUI GetInstance()
    {
        ISSingleton _ins = ISUIController.Instance;
        if (_ins == null)
        {
            return null;
        }
        return _ins as BSAppUI;
    }

    /// <summary>
    /// Checks the directly shown popups in a fixed order, help first, and returns the first open
    /// one; only when none of them is open does the base lookup run.
    /// </summary>
    protected override ISPopupModule getOpenedPopup()
    {
        if (m_popupHelp != null  && m_popupHelp.isOpen()){
            return m_popupHelp;
        }
        if (m_popupInputScore != null  && m_popupInputScore.isOpen()){
            return m_popupInputScore;
        }
        if (m_popupUploadImage != null  && m_popupUploadImage.isOpen()){
            return m_popupUploadImage;
        }
        if (m_popupWorkoutInfo != null  && m_popupWorkoutInfo.isOpen()){
            return m_popupWorkoutInfo;
        }
        if (m_popupInputTricksScore != null  && m_popupInputTricksScore.isOpen()){
            return m_popupInputTricksScore;
        }
        return base.getOpenedPopup();
    }
    protected override void hideAll(bool _cleanUp = false)
    {
        // The base runs first, then each assigned popup of this class is hidden; _cleanUp only
        // reaches the base, these popups are hidden the same way either way.
        base.hideAll(_cleanUp);
        if (m_popupInputScore != null){
            m_popupInputScore.hide();
        }
        if (m_popupUploadImage != null){
            m_popupUploadImage.hide();
        }
        if (m_popupWorkoutInfo != null){
            m_popupWorkoutInfo.hide();
        }
        if (m_popupInputTricksScore != null){
            m_popupInputTricksScore.hide();
        }
        if (m_popupHelp != null){
            m_popupHelp.hide();
        }

    }
    
    //////////////////////////////////////
    // Return the default banner picture
    //////////////////////////////////////
    public static Sprite GetDefaultBannerPic()
    {
        // Returns null rather than throwing when no BSAppUI instance is registered.
        BSAppUI _ui = GetInstance();
        if (_ui == null)
        {
            return null;
        }
        return _ui.m_defaultBannerPic;
    }
    
    //////////////////////////////////////
    // Return the default profile picture
    //////////////////////////////////////
    public static Sprite GetDefaultProfilePic(BSImg.S3Entity _entity = BSImg.S3Entity.user)
    {
        BSAppUI _ui = GetInstance();
        if (_ui == null)
        {
            return null;
        }
        // For example, _entity organizer with m_defaultProfilePicOrganizer unset skips both
        // branches and returns m_defaultProfilePic; user, and any entity other than competition or
        // organizer, always gets m_defaultProfilePic.
        if (_entity == BSImg.S3Entity.competition && _ui.m_defaultProfilePicCompetition != null)
        {
            return _ui.m_defaultProfilePicCompetition;
        }
        else if (_entity == BSImg.S3Entity.organizer && _ui.m_defaultProfilePicOrganizer != null)
        {
            return _ui.m_defaultProfilePicOrganizer;
        }
        return _ui.m_defaultProfilePic;
    }
    
    //////////////////////////////////////
    // Init the screen controllers. Controllers can't be
    // created at the construtor (before Awake).
    //////////////////////////////////////
    protected override void initAwake()
    {
        // Attaches the AWS SDK's Unity initializer to this controller's GameObject; the override
        // replaces the base initAwake without calling it.
        Amazon.UnityInitializer.AttachToGameObject (this.gameObject);
    }

    protected override void finishAwake()
    {
        // Only a positive configured framerate is applied; zero or a negative value leaves
        // Application.targetFrameRate as it was.
        int _fr = BSAppConfig.GetFramerate();
        if (_fr > 0)
        {
            Debug.Log ("Force framerate to " + _fr + "fps.");
            Application.targetFrameRate = _fr;
        }
    }
    public BSApp getApp()
    {
        // Returns null when the base's __app is not a BSApp; most callers below dereference the
        // result without a check, so they require __app to be a BSApp.
        return __app as BSApp;
    }

    protected override void createScreenControllers()
    {
        // Builds nothing but the top-bar and menu controllers; createHeaderControllers is virtual
        // so the header set can change without touching this override.
        createHeaderControllers();
    }
    protected virtual void createHeaderControllers()
    {
        if (m_TopBarView != null)
        {
            // Each controller receives the app and this UI and is bound to its view right after
            // construction, so no wrapper can reach a controller that lacks its view.
            __topBarCtrl = new BSTopBarController(__app, this);
            __topBarCtrl.setView(m_TopBarView);
        }
        
        if (m_MenuView != null)
        {
            __menuCtrl = new BSMenuController(__app, this);
            __menuCtrl.setView(m_MenuView);
        }
    }

        
    //////////////////////////////////////
    // Return the selected sport
    //////////////////////////////////////
    public BSApp.Sport getSelectedSport()
    {
        return __selectedSport;
    }
    public void setSelectedSport(BSApp.Sport _sport)
    {
        // Order matters: the field is stored and the localization context switched before the
        // sport name is cached in the app, so with no BSApp attached the UI still changes and only
        // the cache write is skipped.
        __selectedSport = _sport;
        RefreshUIContext(_sport);
        if (getApp() != null)
        {
            getApp().cache_setSelectedSport(_sport.ToString());
        }
    }

    public static void RefreshUIContext(BSApp.Sport _sport)
    {
        // Static so the context can be set without a UI instance; the sport-derived context may be
        // replaced by BSApp.Instance.overrideContext, and both the sport and the chosen context
        // reach ISLocalization by their enum names.
        BSApp.LocalizationContext _c = BSApp.ContextFromSport(_sport);
        if(BSApp.Instance !=  null) {
            _c = BSApp.Instance.overrideContext(_c);
        }
        ISLocalization.SetContext(_sport.ToString(), _c.ToString());
    }
    public void setSelectedSport(string _sport)
    {
        // Converts with BSApp.StringToSport and reuses the enum overload, so the cache and the
        // localization context update the same way.
        setSelectedSport(BSApp.StringToSport(_sport));
    }

    public void setSelectedSportFromDivision(string _divisionId)
    {
        // An unknown division id leaves the sport as it was; setSelectedId calls this whenever the
        // event division changes.
        BSEventDivision _division = getApp().getDivision(_divisionId);
        if (_division != null)
        {
            setSelectedSport(_division.getSport());
        }
    }

    //////////////////////////////////////
    // Return the selected event's description
    //////////////////////////////////////
    public BSEventDivision getSelectedEventDivisionObject()
    {
        // Looks the division up by the id stored under event_division; with none selected the id
        // passed is the empty string.
        return getApp().getDivision(getSelectedEventDivision());
    }
    
    //////////////////////////////////////
    // Return the selected event's description
    //////////////////////////////////////
    public BSEvent getSelectedEventObject()
    {
        // Reads the app's current event, not the id stored under the event key in __selectedIds.
        return getApp().getCurrentEvent();
    }

    //////////////////////////////////////
    // Return the selected event name
    //////////////////////////////////////
    public string getSelectedEventName()
    {
        // The empty string stands in for the name when the app has no current event, so callers
        // can use the result without a null check.
        BSEvent _event = getSelectedEventObject();
        if (_event != null)
        {
            return _event.getName();
        }
        return "";
    }
    
    //////////////////////////////////////
    // Return the selected event's description
    //////////////////////////////////////
    public string getSelectedEventDivisionName()
    {
        BSEventDivision _div = getSelectedEventDivisionObject();
        if (_div != null)
        {
            return _div.getDivisionName();
        }
        return "";
    }
    
    //////////////////////////////////////
    // Return the selected event's description
    //////////////////////////////////////
    public BSEventMgtAction_round getSelectedRoundObject()
    {
        // Both ids come from __selectedIds; setting either one leaves the other in place, since
        // neither key clears the dictionary.
        return getApp().getRound(getSelectedEventDivision(), getSelectedRoundId());
    }
    
    //////////////////////////////////////
    // Return the selected round name
    //////////////////////////////////////
    public string getSelectedRoundName()
    {
        BSEventMgtAction_round _roundAction = getSelectedRoundObject();
        if (_roundAction != null)
        {
            return _roundAction.getRoundName();
        }
        return "";
    }
        
    //////////////////////////////////////
    // Return the selected user's name
    //////////////////////////////////////
    public string getSelectedUserName()
    {
        // The app's name cache is keyed by a type prefix and the id, so user id 42 gives the key
        // user:42; organization names use the organization: prefix.
        return getApp().getObjectNameFromCache("user:" + getSelectedUserId());
    }

    public override void addScreenToHistory(ISUIScreenController _screen, Dictionary<string, object> _params = null, string _extraParam = "", Dictionary<string, string> _ids = null)
    {
        // The _extraParam passed in is not used: the base receives the menu controller's selected
        // screen, or the current screen name without a menu, and showScreenFromHistory later
        // re-highlights the menu with it.
        string _extra = getCurrentScreenName();
        if (__menuCtrl != null)
        {
            _extra = __menuCtrl.getSelectedScreen();
        }

        // A pending snapshot from setSelectedId is copied into this entry together with the number
        // of screens pushed since the previous snapshot; without one the entry gets null ids and
        // only the counter grows. Example: event A selected, two screens pushed (counter 2), then
        // event B selected: the next entry carries {event: A, --history--: 2} and the counter
        // restarts at 0.
        Dictionary<string, string> _idsCopy = null;
        if (__idsToSave != null)
        {
            _idsCopy = ISUtils.CopyDictionnary(__idsToSave);
            if (_idsCopy.ContainsKey(SELECTED_SIZE))
            {
                _idsCopy[SELECTED_SIZE] = __historySizeInId.ToString();
            }
            else
            {
                _idsCopy.Add(SELECTED_SIZE, __historySizeInId.ToString());
            }

            // Clearing and nulling the pending snapshot makes it attach to exactly one history
            // entry.
            __idsToSave.Clear();
            __idsToSave = null;

            __historySizeInId = 0;
        }
        else
        {
            __historySizeInId++;
        }
                                
        base.addScreenToHistory(_screen, _params, _extra, _idsCopy);
    }

    protected override void showScreenFromHistory(ISUIScreenHit _screenHit)
    {
        // The base runs first; selected ids, the counter and the menu highlight are updated after
        // it returns.
        base.showScreenFromHistory(_screenHit);

        //////////////////////////////////////
        // Update the selected ids
        //////////////////////////////////////
        Dictionary<string, string> _idsCopy = _screenHit.getSelectedIds();
        // An entry with ids replaces the whole selection with its snapshot, the --history-- entry
        // included, and sets the counter back to the value saved with it; an entry without ids
        // just undoes one increment. The indexer expects the key to exist, which holds for ids
        // stored by addScreenToHistory since it always writes it.
        if (_idsCopy != null)
        {
            __selectedIds = ISUtils.CopyDictionnary(_idsCopy);
            
            __historySizeInId = ISString.ParseInt(_idsCopy[SELECTED_SIZE]);
        }
        else
        {
            __historySizeInId--;
        }
        
        // Reports the restored selection to analytics the same way a new selection is reported.
        updateSelectedEntity();

        if (__menuCtrl != null)
        {
            string _extra = _screenHit.getExtraParam();
            // The extra param is the menu screen code recorded by addScreenToHistory, so the
            // highlighted menu item follows the restored screen.
            __menuCtrl.highlightSelectedScreen(_extra);
        }
    }
    
    //////////////////////////////////////
    // Show notifications in the menu
    //////////////////////////////////////
    public void showMenuItemNotifications(string _btnScreenCode, int _nb)
    {
        // Ignored without a menu controller; the count is passed through unchanged.
        if (__menuCtrl != null)
        {
            __menuCtrl.showMenuItemNotifications(_btnScreenCode, _nb);
        }
    }

    //////////////////////////////////////
    // Show a menu
    //////////////////////////////////////
    public void showTopBarMenuItem (string _btnScreenCode, bool _show)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.showMenuItem(_btnScreenCode, _show);
        }
    }
    public void showMenuItem (string _btnScreenCode, bool _show)
    {
        if (__menuCtrl != null)
        {
            __menuCtrl.showMenuItem(_btnScreenCode, _show);
        }
    }

    //////////////////////////////////////
    // Handle the click on the top apply button
    // The screen must implement the apply method to be called!
    //////////////////////////////////////
    public virtual void onTopBarApply(string _screen)
    {
        // Screens are found by name; an unknown name finds nothing and the click is dropped.
        // Virtual, so subclasses can replace the lookup.
        ISUIScreenController _ctrl = findScreen(_screen);
        if (_ctrl != null)
        {
            _ctrl.apply();
        }
    }

    //////////////////////////////////////
    // Handle the click on the top share button
    // The screen must implement the share method to be called!
    //////////////////////////////////////
    public virtual void onTopBarShare(string _screen)
    {
        // Same lookup as onTopBarApply, calling share instead of apply.
        ISUIScreenController _ctrl = findScreen(_screen);
        if (_ctrl != null)
        {
            _ctrl.share();
        }
    }

    //////////////////////////////////////
    // Handle the click on the top home button
    //////////////////////////////////////
    public void onTopBarMenu()
    {
        Debug.LogError("MENU");
    }

    //////////////////////////////////////
    // Handle the click on the top back button
    //////////////////////////////////////
    public void onTopBarClose()
    {
        // Pop the screen opened as history
        for (int _i = 0; _i < __historySizeInId; _i++)
        {
            // Drops the entries pushed since the last id snapshot before going back, so the
            // screens opened under the current selection are skipped; with the counter at 0
            // nothing is popped.
            __history.pop();
        }

        gotoPreviousScreen();
    }
    
    //////////////////////////////////////
    // Hide the menu
    //////////////////////////////////////
    public void hideMenu()
    {
        if (__menuCtrl != null)
        {
            __menuCtrl.hideMenu();
        }
    }
    
    //////////////////////////////////////
    // Return the height of the top bar
    //////////////////////////////////////
    public float getTopBarHeight (bool _addSubMenu = true)
    {
        // Returns 0 without a top-bar controller; _addSubMenu is forwarded to the controller's own
        // height calculation.
        if (__topBarCtrl != null)
        {
            return __topBarCtrl.getMenuHeight(_addSubMenu);
        }
        return 0;
    }
    
    /**
     * Show the top bar menu
     * @param _menu the menu configuration object
     * @param _selectedScreen one of the menu item to highlight
     * @return the height of the current menu
     */
    public float showMenuInTopBar(BSMenuController.Menu _menu, string _selectedScreen)
    {
        if (__topBarCtrl != null)
        {
            return __topBarCtrl.openMenu(_menu, _selectedScreen);
        }
        return 0;
    }
    public virtual float showMenu(BSMenuController.Menu _menu, string _selectedScreen, bool _bannerAd = false)
    {
        if (__menuCtrl != null)
        {
            // Returns the height reported by the menu controller, or 0 without one; _bannerAd and
            // m_alwaysShowBottomMenu are forwarded.
            return __menuCtrl.openMenu(_menu, _selectedScreen, _bannerAd, m_alwaysShowBottomMenu);
        }
        return 0;
    }
    public void hideBanner()
    {
        if (__menuCtrl != null)
        {
            __menuCtrl.hideBanner();
        }
    }
    public void restoreBanner()
    {
        if (__menuCtrl != null)
        {
            __menuCtrl.restoreBanner();
        }
    }
    
    //////////////////////////////////////
    // Wrapper to Return the menu height
    //////////////////////////////////////
    public float getMenuHeight(bool _scaledFromCanvas = false)
    {
        if (__menuCtrl != null)
        {
            // A closed menu counts as zero height even when the controller exists, so callers
            // reserve space only for an open menu.
            if (__menuCtrl.isOpen())
            {
                return __menuCtrl.getHeight(_scaledFromCanvas);
            }
        }
        return 0;
    }
    
    //////////////////////////////////////
    // Open the help popup
    //////////////////////////////////////
    public override void openHelp()
    {
        if (m_popupHelp != null)
        {
            // Questions are looked up by the current screen name, which is also passed under
            // screen; nothing opens when m_popupHelp is unassigned.
            List<BSAppDataHelpQuestion> _questions = getApp().getQuestionsForPage(getCurrentScreenName());
            Dictionary<string, object> _params = new Dictionary<string, object>();
            _params.Add("questions", _questions);
            _params.Add("screen", getCurrentScreenName());
            m_popupHelp.show(_params);
        }
    }
    
    //////////////////////////////////////
    // a simpler to call
    //////////////////////////////////////
    public virtual void showTopBar(string _titleTrCode, bool _localize = true)
    {
        if (__topBarCtrl != null)
        {
            // The back button is shown exactly when hasHistory reports entries to go back to; the
            // menu button is always off here.
            bool _bBack = hasHistory();
            bool _bMenu = false;
            __topBarCtrl.open(_titleTrCode, _bBack, _localize, _bMenu);
        }
    }
    public void setTopBarBackgroundColor(string _color)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.setBackgroundColor(_color);
        }
    }
    public void showTopBarBtnBack (bool _show)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.showBtnBack(_show);
        }
    }
    public void hideTopBar()
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.hideScreen(false);
        }
    }
    public void hideTopBarActionBtn()
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.hideActionBtn();
        }
    }
    /// <summary>
    /// Placement defaults to right; _screen and _params are forwarded to the top bar untouched.
    /// </summary>
    public void initTopBarActionBtn(BSTopBarController.BtnAction _action, string _screen = "", string _placement = "right", Dictionary<string, object> _params = null)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.initActionBtn(_action, _screen, _placement, _params);
        }
    }

    /// <summary>
    /// Binds the button to _callback rather than to a screen name and params; placement also
    /// defaults to right.
    /// </summary>
    public void initTopBarActionBtnWithCallback (    BSTopBarController.BtnAction _action, System.Action _callback, string _placement = "right")
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.initActionBtnWithCallback(_action, _callback, _placement);
        }
    }

    public void setTopBarTitle (string _text, bool _localize =  true, bool _force  = false)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.setTitle(_text, _localize, _force);
        }
    }

    /// <summary>
    /// Returns the top bar's answer for this scroll position, or false without a top-bar
    /// controller.
    /// </summary>
    public bool showLoadingStatus(float _scrollY) {
        if (__topBarCtrl != null)
        {
            return __topBarCtrl.showLoadingStatus(_scrollY);
        }
        return false;
    }

    public void showTopBarTitleBtn(System.Action _callback)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.showTitleBtn(_callback);
        }
    }
    public void updateLastPageUpdate()
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.updateLastUpdate();
        }
    }

    //////////////////////////////////////
    // Show the loading filter
    //////////////////////////////////////
    public override void startLoading()
    {
        // Shows the filter, clears any previous status text and starts the top-bar indicator;
        // stopLoading undoes the same three steps in the same order.
        showLoadingFilter(true);
        
        if (m_loadingStatus != null)
        {
            m_loadingStatus.empty();
        }

        if (__topBarCtrl != null)
        {
            __topBarCtrl.showLoading();
        }
    }
    public override void setLoadingStatus(string _txt, System.Action _callback, bool _translate = true)
    {
        // The status text is written only when both objects are assigned and the filter is active;
        // the base call runs in every case with the same arguments.
        bool _showingLoadingBanner = false;
        if(m_loadingStatus != null && m_loadingFilter != null) {
            _showingLoadingBanner = m_loadingFilter.activeSelf;
        }

        if (_showingLoadingBanner)
        {
                m_loadingStatus.setText(_txt, _translate);
        }

        base.setLoadingStatus(_txt, _callback, _translate);
    }
    public void showLoadingFilter(bool _show)
    {
        if (m_loadingFilter != null)
        {
            m_loadingFilter.SetActive(_show);
        }
    }

    //////////////////////////////////////
    // Hide the loading filter
    //////////////////////////////////////
    public override void stopLoading()
    {
        showLoadingFilter(false);
        if (m_loadingStatus != null)
        {
            m_loadingStatus.empty();
        }
        if (__topBarCtrl != null)
        {
            __topBarCtrl.hideLoading();
        }
    }
    public void showTopBarSeparator (bool _show)
    {
        if (__topBarCtrl != null)
        {
            __topBarCtrl.showSeparator(_show);
        }
    }
    //////////////////////////////////////
    // Select a menu
    //////////////////////////////////////
    public virtual void showPageFromMenu(string _screenCode)
    {
        // Choosing the entry of a screen that is already open does nothing instead of calling
        // showScreen again.
        if (!isScreenOpen(_screenCode))
        {
            showScreen(_screenCode, null, true);
        }
    }

    public void popupQuestion(string _title, string _content, System.Action<bool> _callback, string _icon = "", bool _useScroll = false)
    {
        // The popup reads its content under text, the Action<bool> under callback and the scroll
        // flag under use_scroll; the icon goes to openPopup directly.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["text"] = _content;
        _params["callback"] = _callback;
        _params["use_scroll"] = _useScroll;
        
        openPopup(POPUP_QUESTION, _title, _params, _icon);
    }

    //////////////////////////////////////
    // Show an information popup
    //////////////////////////////////////
    public void popupInformation(string _title, string _content, System.Action _callback = null, string _icon = "", bool _canClose = true)
    {
        // _canClose is passed to openPopup as a separate argument rather than through the
        // parameter dictionary.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["text"] = _content;
        _params["callback"] = _callback;
        
        openPopup(POPUP_INFORMATION, _title, _params, _icon, _canClose);
    }
            
    //////////////////////////////////////
    // Show an input text popup
    //////////////////////////////////////
    public void popupInputText(string _title, BSDataFieldDescriptor _field, bool _autoValidation, System.Action<bool, string> _callback)
    {
        // The descriptor goes under config; the popup answers through callback with a success flag
        // and the entered string.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        _params["auto_validation"] = _autoValidation;
        
        openPopup(POPUP_INPUT_TEXT, _title, _params);
    }
    
    //////////////////////////////////////
    // Show an input date popup
    //////////////////////////////////////
    public void popupInputDate(string _title, string _fieldTitle, System.DateTime _default, System.Action<bool, string> _callback, bool _autoValidation = false)
    {
        // Builds a single Date field named value with _default preselected; auto validation is off
        // unless requested.
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateDate("value", _fieldTitle, BSFormField.Type.Date, _default);
        
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        _params["auto_validation"] = _autoValidation;
        
        openPopup(POPUP_INPUT_DATE, _title, _params);
    }
    
    //////////////////////////////////////
    // Show an input colorpicker free
    //////////////////////////////////////
    public void popupInputColorPickerFree(string _title, string _fieldTitle, string _default, System.Action<bool, string> _callback, bool _autoValidation = false)
    {
        // Builds a single free colour field named value with _default as its initial colour.
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateColorFree("value", _fieldTitle, _default);
        
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        _params["auto_validation"] = _autoValidation;
        
        openPopup(POPUP_INPUT_COLORPICKERFREE, _title, _params);
    }
    
    //////////////////////////////////////
    // Show an input int popup
    //////////////////////////////////////
    public void popupInputInt(string _title, string _fieldTitle, string _fieldPlaceholder, int _default, bool _autoValidation, System.Action<bool, int> _callback)
    {
        // The next field is a number field that is not enternable (disabled!)
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateText("value", _fieldTitle, _fieldPlaceholder, BSFormField.Type.Int, InputField.ContentType.IntegerNumber, false, _default.ToString(), true);
        // The text result is converted to an int only on success; a cancelled popup reports 0, not
        // the default. Example: accepting 12 gives (true, 12).
        this.popupInputText(_title, _field, _autoValidation, 
            delegate(bool _ok, string _value)
            {
                int _i = 0;
                if (_ok)
                {
                    _i = ISString.ParseInt(_value);
                }
                _callback(_ok, _i);
            }
        );
    }
    
    //////////////////////////////////////
    // Show an input float popup
    //////////////////////////////////////
    public void popupInputFloat(string _title, string _fieldTitle, string _fieldPlaceholder, float _default, bool _autoValidation, System.Action<bool, float> _callback)
    {
        // The next field is a number field that is not enternable (disabled!)
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateText("value", _fieldTitle, _fieldPlaceholder, BSFormField.Type.Int, InputField.ContentType.DecimalNumber, false, _default.ToString("0.00"), true);
        // The default is shown with two decimals, so 3.14159 appears as 3.14 and comes back as
        // 3.14 if accepted unchanged; a cancel reports 0.
        this.popupInputText(_title, _field, _autoValidation, 
                    delegate(bool _ok, string _value)
                    {
                        float _f = 0f;
                        if (_ok)
                        {
                            _f = ISString.ParseFloat(_value);
                        }
                        _callback(_ok, _f);
                    }
         );
    }

    //////////////////////////////////////
    // Show an input workout score popup
    //////////////////////////////////////
    public void popupInputScore(string _label, float _defaultScore, System.Action<bool, int, float> _callback, int _scoreMax = 10)
    {
        // When the popup is missing or already showing, the request is dropped, not queued: the
        // callback is handed to ISEventProcessor.QueueEvent with (false, 0, 0f) so the caller
        // still gets a negative answer.
        if (m_popupInputScore == null || m_popupInputScore.isOpen())
        {
            if (_callback != null)
            {
                ISEventProcessor.QueueEvent(_callback, false, 0, 0f);
            }
            return;
        }
        

        // The popup reads callback, score, label and max by these names; _scoreMax defaults to 10.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        _params.Add("score", _defaultScore);
        _params.Add("label", _label);
        _params.Add("max", _scoreMax);
        m_popupInputScore.show(_params);
    }
        
    //////////////////////////////////////
    // Show an upload image popup
    //////////////////////////////////////
    public void popupUploadImage(string _id, BSImg.S3Image _type, BSImg.S3Entity _entity, System.Action<bool> _callback)
    {
        // The parameters are built first, but without an assigned popup only an error is logged
        // and _callback is not called.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        _params.Add("id", _id);
        _params.Add("type", _type);
        _params.Add("entity", _entity);
        if (m_popupUploadImage != null)
        {
            m_popupUploadImage.show(_params);
        }
        else
        {
            Debug.LogError("Missing the popup to upload an image!");
        }
    }
    
    //////////////////////////////////////
    // Show the workout info popup
    //////////////////////////////////////
    public void popupWorkoutInfo(BSEventMgtHeat _heat)
    {
        // The event id comes from the current selection, not from the heat; without the popup only
        // an error is logged.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("heat", _heat);
        _params.Add("id_event", getSelectedEvent());
        if (m_popupWorkoutInfo != null)
        {
            m_popupWorkoutInfo.show(_params);
        }
        else
        {
            Debug.LogError("Missing the popup to show workout info!");
        }
    }
    
    //////////////////////////////////////
    // Show an input score popup
    //////////////////////////////////////
    public void popupInputRunScore(int _runIndex, string _color, int _defaultJudge, float _defaultScore, System.Action<bool, int, float> _callback, int _nbJudges = -1, int _scoreMax = 10, string _riderName = "", BSEventMgtScoringRules_judging _rules = null)
    {
        // Same fallback as popupInputScore: a missing or already open popup answers (false, 0, 0f)
        // through ISEventProcessor.
        if (m_popupInputScore == null || m_popupInputScore.isOpen())
        {
            if (_callback != null)
            {
                ISEventProcessor.QueueEvent(_callback, false, 0, 0f);
            }
            return;
        }
        
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        // judge_edit is 1 only with more than one judge, so the default _nbJudges of -1 or a
        // single judge gives 0; the raw count still goes under judge_nb.
        _params.Add("judge_edit", (_nbJudges > 1 ? 1 : 0));
        _params.Add("judge_index", _defaultJudge);
        _params.Add("judge_nb", _nbJudges);
        _params.Add("score", _defaultScore);
        _params.Add("color", _color);
        _params.Add("run", _runIndex);
        _params.Add("max", _scoreMax);
        _params.Add("rider_name", _riderName);
        _params.Add("rules", _rules);
        m_popupInputScore.show(_params);
    }
    
    
    //////////////////////////////////////
    // Show an input score popup
    //////////////////////////////////////
    public void popupInputRunTricksScore(
        int _runIndex, 
        string _color, 
        int _defaultJudge, 
        BSEventMgtScoringRules_judging _rules, 
        BSEventMgtHeatRun _run,
        System.Action<bool, BSEventMgtHeatRun> _callback, 
        int _nbJudges = -1,
        string _riderName = ""
    )
    {
        if (m_popupInputTricksScore == null || m_popupInputTricksScore.isOpen())
        {
            if (_callback != null)
            {
                // The fallback answer here is false with a null run, matching the two-argument
                // callback.
                ISEventProcessor.QueueEvent< BSEventMgtHeatRun > (_callback, false, null);
            }
            return;
        }
        
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params.Add("callback", _callback);
        _params.Add("judge_edit", (_nbJudges > 1 ? 1 : 0));
        _params.Add("judge_index", _defaultJudge);
        _params.Add("judge_nb", _nbJudges);
        _params.Add("rules", _rules);
        _params.Add("run_object", _run);
        _params.Add("color", _color);
        _params.Add("run", _runIndex);
        _params.Add("rider_name", _riderName);
        m_popupInputTricksScore.show(_params);
    }
    
    //////////////////////////////////////
    // Show a full popup to select an event division using a dropdown input
    //////////////////////////////////////
    public void popupInputSelectEventDivision(string _eventId, string _title, string _fieldTitle, System.Action<bool, string> _callback)
    {
        startLoading();
        // Loading is shown until the event and its divisions arrive and is stopped before the
        // dropdown opens; the options map each division id to its name, so two divisions sharing
        // an id would make Dictionary.Add throw.
        getApp().loadEventAndDivisions(_eventId, 
            delegate(BSEvent _event)
            {
                List<BSEventDivision> _divs = _event.getDivisions();
                Dictionary<string, string> _options = new Dictionary<string, string>();
                for (int _i=0; _i<_divs.Count; _i++)
                {
                    _options.Add(_divs[_i].getId(), _divs[_i].getDivisionName());
                }
                stopLoading();
                
                // The field is named field here, while the other dropdown helpers name theirs
                // value.
                BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateDropdown("field", _fieldTitle, _options, false, "", true, BSFormField.Type.none, true);
                popupInputDropDown(_title, _field, _callback, false);
            }
        );
    }
    
    //////////////////////////////////////
    // Show an input text+dropdown popup
    //////////////////////////////////////
    public void popupInputDropdownText(string _title, BSDataFieldDescriptor _field1, BSDataFieldDescriptor _field2, bool _setFocus, System.Action<bool, string, string> _callback)
    {
        // Two descriptors go under config_1 and config_2; _setFocus is passed under focus.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config_1"] = _field1;
        _params["config_2"] = _field2;
        _params["callback"] = _callback;
        _params["focus"] = _setFocus;
        
        openPopup(POPUP_INPUT_DROPDOWN_TEXT, _title, _params);
    }
    
    //////////////////////////////////////
    // Show an input dropdown popup
    //////////////////////////////////////
    public void popupInputDropDown(string _title, BSDataFieldDescriptor _field, System.Action<bool, string> _callback, bool _autoCloseWhenClick = false)
    {
        // autoclose_click carries _autoCloseWhenClick to the popup.
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        _params["autoclose_click"] = _autoCloseWhenClick;
        
        openPopup(POPUP_INPUT_DROPDOWN, _title, _params);
    }
    public void popupInputDropDown(string _title, string _fieldTitle, Dictionary<string, string> _options, string _default, System.Action<bool, string> _callback, bool _autoCloseIfOneOption = false, bool _autoCloseWhenClick = false)
    {		
        // With _autoCloseIfOneOption and exactly one option no popup is shown: the callback runs
        // at once with true and the entry ISUtils.GetAt returns at index 0. Zero options still
        // open the popup.
        if (_autoCloseIfOneOption && _options.Count == 1)
        {
            _callback(true, ISUtils.GetAt(_options, 0));
            return;
        }
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateDropdown("value", _fieldTitle, _options, false, _default, true, BSFormField.Type.none, true);
        this.popupInputDropDown(_title, _field, _callback, _autoCloseWhenClick);
    }
    
    //////////////////////////////////////
    // Show an input text2 popup
    //////////////////////////////////////
    public void popupInputText2(string _title, BSDataFieldDescriptor _field1, BSDataFieldDescriptor _field2, System.Action<bool, string, string> _callback, string _lblCode = "")
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["lbl"] = _lblCode;
        _params["config_1"] = _field1;
        _params["config_2"] = _field2;
        _params["callback"] = _callback;
        
        openPopup(POPUP_INPUT_TEXT2, _title, _params);
    }
    
    //////////////////////////////////////
    // Show an input int2 popup
    //////////////////////////////////////
    public void popupInputInt2(string _title, string _title1, string _title2, System.Action<bool, int, int> _callback, int _default1 = 0, int _default2 = 0, string _lblCode = "")
    {
        // Unlike popupInputInt, both results are parsed whether or not _ok is true.
        BSDataFieldDescriptor _field1 = BSDataFieldDescriptor.CreateInt("value1", _title1, "", false, _default1, true, -1, 0);
        BSDataFieldDescriptor _field2 = BSDataFieldDescriptor.CreateInt("value2", _title2, "", false, _default2, true, -1, 0);
        this.popupInputText2(_title, _field1, _field2, delegate(bool _ok, string _number1, string _number2)
        {
            _callback(_ok, ISString.ParseInt(_number1), ISString.ParseInt(_number2));
        }, _lblCode);
    }

    //////////////////////////////////////
    // Show an input ip + port for server connection
    //////////////////////////////////////
    public void popupInputIPAndPort(string _title, string _titleIp, string _defaultIP, string _titlePort, int _defaultPort, System.Action<bool, string, int> _callback)
    {
        // The address stays a string; only the port is parsed, and it is parsed whether or not _ok
        // is true.
        BSDataFieldDescriptor _field1 = BSDataFieldDescriptor.CreateText("value1", _titleIp, "", BSFormField.Type.StandardText, InputField.ContentType.Standard, false, _defaultIP, true);
        BSDataFieldDescriptor _field2 = BSDataFieldDescriptor.CreateInt("value2", _titlePort, "", false, _defaultPort, true, -1, -1);
        this.popupInputText2(_title, _field1, _field2, delegate(bool _ok, string _retIp, string _retPort)
        {
            _callback(_ok, _retIp, ISString.ParseInt(_retPort));
        });
    }
    
    //////////////////////////////////////
    // Show an input dropdown 2 popup
    //////////////////////////////////////
    public void popupInputDropdown2(string _title, BSDataFieldDescriptor _field1, BSDataFieldDescriptor _field2, System.Action<bool, string, string> _callback)
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config_1"] = _field1;
        _params["config_2"] = _field2;
        _params["callback"] = _callback;
        
        openPopup(POPUP_INPUT_DROPDOWN2, _title, _params);
    }
    public void popupInputDropDown2(string _title, string _fieldTitle1, Dictionary<string, string> _options1, string _default1, string _fieldTitle2, Dictionary<string, string> _options2, string _default2, System.Action<bool, string, string> _callback)
    {		
        // Fields are named value1 and value2; each dropdown gets its own options and default.
        BSDataFieldDescriptor _field1 = BSDataFieldDescriptor.CreateDropdown("value1", _fieldTitle1, _options1, false, _default1, true, BSFormField.Type.none, true);
        BSDataFieldDescriptor _field2 = BSDataFieldDescriptor.CreateDropdown("value2", _fieldTitle2, _options2, false, _default2, true, BSFormField.Type.none, true);
        this.popupInputDropdown2(_title, _field1, _field2, _callback);
    }
    
    //////////////////////////////////////
    // Show an input list of colors popup
    //////////////////////////////////////
    public void popupInputColorList(string _title, BSDataFieldDescriptor _field, System.Action<bool, string> _callback)
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        
        openPopup(POPUP_INPUT_COLORLIST, _title, _params);
    }
    public void popupInputColorList(string _title, string _fieldTitle, string[] _colors, string _palette, System.Action<bool, string> _callback, string _colorNamePrefix = "")
    {
        // The palette and the colour name prefix are stored in the descriptor, which then goes
        // through the descriptor overload.
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateColorList("value", _fieldTitle, _colors, _palette, _colorNamePrefix);
        this.popupInputColorList(_title, _field, _callback);
    }
    
    //////////////////////////////////////
    // Shortcut for sport rashguard list of colors
    //////////////////////////////////////
    public void popupInputRashguardColors(string _title, string _fieldTitle, string[] _colors, System.Action<bool, string[]> _callback)
    {
        // The palette string is fixed; on success the comma-separated result is split, so red,blue
        // gives {red, blue}, while a cancel hands back the original _colors array.
        this.popupInputColorList(_title, _fieldTitle, _colors, "red,white,yellow,blue,black,green,pink,orange,teal,gold,grey", 
                                delegate(bool _ok, string _value)
                                {
                                    string[] _array = _colors;
                                    if (_ok)
                                    {
                                        _array = _value.Split(',');
                                    }
                                    _callback(_ok, _array);
                                }
                                , "jersey_"
        );
    }
    
    //////////////////////////////////////
    // Show an input color picker popup
    //////////////////////////////////////
    public void popupInputColorPicker(string _title, BSDataFieldDescriptor _field, System.Action<bool, string> _callback)
    {
        Dictionary<string, object> _params = new Dictionary<string, object>();
        _params["config"] = _field;
        _params["callback"] = _callback;
        
        openPopup(POPUP_INPUT_COLORPICKER, _title, _params);
    }
    public void popupInputColorPicker(string _title, string _fieldTitle, string _palette, System.Action<bool, string> _callback, string _colorNamePrefix = "", string _default = "")
    {
        BSDataFieldDescriptor _field = BSDataFieldDescriptor.CreateColorPicker("value", _fieldTitle, _palette, _colorNamePrefix, _default);
        this.popupInputColorPicker(_title, _field, _callback);
    }
    
    //////////////////////////////////////
    // Shortcut for sport rashguard list of colors
    //////////////////////////////////////
    public void popupInputColorPicker(string _title, string _fieldTitle, System.Action<bool, string> _callback, string _default = "")
    {    
        // Same fixed palette and jersey_ prefix as popupInputRashguardColors, but the result stays
        // a single string.
        this.popupInputColorPicker(_title, _fieldTitle, "red,white,yellow,blue,black,green,pink,orange,teal,gold,grey", 
                                    _callback
                                    , "jersey_"
                                    , _default
        );
    }
        
    //////////////////////////////////////
    // Check if an id was selected
    //////////////////////////////////////
    protected bool isIdSelected()
    {
        // The --history-- entry is skipped because a restored snapshot contains it; keys set to
        // empty through _forceEmpty do not count either.
        foreach (KeyValuePair<string, string> _pair in __selectedIds)
        {
            if (!string.IsNullOrEmpty(_pair.Value) && _pair.Key != SELECTED_SIZE)
            {
                return true;
            }
        }
        return false;
    }
        
    //////////////////////////////////////
    // Return the id associated with a key
    //////////////////////////////////////
    protected string getSelectedId(string _key)
    {
        // Missing keys read as the empty string, which setSelectedId relies on when comparing
        // against the new id.
        if (__selectedIds.ContainsKey(_key))
        {
            return __selectedIds[_key];
        }
        return "";
    }
    
    //////////////////////////////////////
    // Update the selected entity
    //////////////////////////////////////
    protected void updateSelectedEntity()
    {
        string _entity = "";
        string _entityId = "";
        foreach (KeyValuePair<string, string> _pair in __selectedIds)
        {
            // Sub-level keys and the counter entry are skipped, so analytics gets the first
            // non-empty top-level key; with nothing selected both strings stay empty and are still
            // reported.
            if (!string.IsNullOrEmpty(_pair.Value) && _pair.Key != SELECTED_SIZE && _pair.Key != SELECTED_ID_EVENT_DIVISION && _pair.Key != SELECTED_ID_EVENT_ROUND && _pair.Key != SELECTED_ID_TOUR_DIVISION)
            {
                _entity = _pair.Key;
                _entityId = _pair.Value;
                break;
            }
        }
        
        // BSAnalyticsMgr.GetInstance() is dereferenced directly, so the analytics manager must
        // exist whenever a selection changes or history is restored.
        BSAnalyticsMgr.GetInstance().contentSelected(_entity, _entityId);
    }

    //////////////////////////////////////
    // Set an id as selected. If _forceEmpty is true, it will trigger
    // the delete of ids to save in the screen history.
    //////////////////////////////////////
    protected bool setSelectedId(string _key, string _id, bool _forceEmpty = false)
    {
        // An empty _id is ignored unless _forceEmpty is set, so passing a null item to
        // setSelectedUser leaves the current user in place.
        if (!ISString.IsEmpty(_id) || _forceEmpty)
        {
            //////////////////////////////////////
            // Update history
            //////////////////////////////////////
            string _existingId = getSelectedId(_key);
            // Setting the same id again changes nothing and skips the analytics and sport updates.
            if (_id != _existingId)
            {
                // For top-level keys the old selection is snapshotted only when this same key
                // already held a non-empty id, and the dictionary is cleared either way; so
                // selecting a tour while an event is set drops the event and its division without
                // a snapshot.
                if (
                    _key != SELECTED_ID_EVENT_DIVISION 
                    && _key != SELECTED_ID_EVENT_ROUND
                    && _key != SELECTED_ID_TOUR_DIVISION)
                {
                    // These ids do not clean other ids - they are displayed on the same view!
                    if (!ISString.IsEmpty(_existingId))
                    {
                        // Save the current history
                        __idsToSave = ISUtils.CopyDictionnary(__selectedIds);
                    }
                    
                    // Clear all the ids
                    __selectedIds.Clear();
                }
                
                // After a clear the key is always absent, so the overwrite path serves sub-level
                // keys already present.
                if (!__selectedIds.ContainsKey(_key))
                {
                    __selectedIds.Add(_key, _id);
                }
                else
                {
                    __selectedIds[_key] = _id;
                }
                
                updateSelectedEntity();
                
                if (_key == SELECTED_ID_EVENT_DIVISION)
                {
                    // Select the correct sport when a division is selected
                    setSelectedSportFromDivision(_id);
                }
            }
        }

        // Reports whether the key now holds a non-empty id, not whether anything changed:
        // re-selecting the same id returns true, and an ignored empty id returns whether an older
        // id is still there.
        if (ISString.IsEmpty(getSelectedId(_key)))
        {
            return false;
        }
        return true;
    }
    
    //////////////////////////////////////
    // Get the selected user id
    //////////////////////////////////////
    public string getSelectedUserId()
    {
        return getSelectedId(SELECTED_ID_USER);
    }
    
    //////////////////////////////////////
    // Get the selected organization id
    //////////////////////////////////////
    public string getSelectedOrganization()
    {
        // An explicitly set organization wins; otherwise the current event's organization is used,
        // and with neither, __selectedOrganization is returned as is.
        string _org = __selectedOrganization;
        if (ISString.IsEmpty(_org))
        {
            BSEvent _event = getSelectedEventObject();
            if (_event != null)
            {
                _org = _event.getOrganizationId();
            }
        }
        return _org;
    }

    //////////////////////////////////////
    // Set a selected organisastion
    //////////////////////////////////////
    public virtual void setSelectedOrganization(string _id)
    {
        // Stored outside __selectedIds, so it is neither cleared by other selections nor restored
        // from history.
        __selectedOrganization = _id;    
    }

    public string getSelectedOrganizationName()
    {
        return getApp().getObjectNameFromCache("organization:"+getSelectedOrganization());
    }
    
    //////////////////////////////////////
    // Get the selected tour id
    //////////////////////////////////////
    public string getSelectedTourId()
    {
        return getSelectedId(SELECTED_ID_TOUR);
    }
    
    //////////////////////////////////////
    // Get the selected spot id
    //////////////////////////////////////
    public string getSelectedSpotId()
    {
        return getSelectedId(SELECTED_ID_SPOT);
    }
    
    //////////////////////////////////////
    // Get the selected event id
    //////////////////////////////////////
    public string getSelectedEvent()
    {	
        // Reads the event key from __selectedIds, which restoring history can replace;
        // getSelectedEventObject reads the app's current event instead.
        return getSelectedId(SELECTED_ID_EVENT);
    }
    public bool isSelectedEventLiveOrOnHold()
    {
        // Uses the app's current event and returns false when there is none;
        // isSelectedEventSingleGame follows the same rule.
        BSEvent _event = getApp().getCurrentEvent();
        if (_event == null)
        {
            return false;
        }
        return _event.isRunningOrOnHold();
    }
    
    public bool isSelectedEventSingleGame()
    {
        BSEvent _event = getApp().getCurrentEvent();
        if (_event == null)
        {
            return false;
        }
        return _event.isSingleGame();
    }
    
    //////////////////////////////////////
    // Get the selected division id
    //////////////////////////////////////
    public string getSelectedEventDivision()
    {	
        return getSelectedId(SELECTED_ID_EVENT_DIVISION);
    }
    
    //////////////////////////////////////
    // Get the selected tour division id
    //////////////////////////////////////
    public string getSelectedTourDivision()
    {	
        return getSelectedId(SELECTED_ID_TOUR_DIVISION);
    }
    
    //////////////////////////////////////
    // Get the selected round id
    //////////////////////////////////////
    public string getSelectedRoundId()
    {
        return getSelectedId(SELECTED_ID_EVENT_ROUND);
    }
    
    
    //////////////////////////////////////
    // Set a selected user
    //////////////////////////////////////
    public bool setSelectedUser(BSUser _item)
    {
        // A null user maps to the empty id, which setSelectedId ignores, so this overload cannot
        // clear a selection; the tour and round overloads behave the same.
        string _id = (_item == null) ? "" : _item.getId();
        return setSelectedUser(_id);
    }
    public bool setSelectedUser(string _id)
    {
        return setSelectedId(SELECTED_ID_USER, _id);
    }
    
    //////////////////////////////////////
    // Set a selected event
    //////////////////////////////////////
    public virtual bool setSelectedEvent(string _id)
    {
        return setSelectedId(SELECTED_ID_EVENT, _id);
    }
    
    //////////////////////////////////////
    // Set a selected tour
    //////////////////////////////////////
    public bool setSelectedTour(BSTour _item)
    {
        string _id = (_item == null) ? "" : _item.getId();
        return setSelectedTour(_id);
    }
    public bool setSelectedTour(string _id)
    {
        return setSelectedId(SELECTED_ID_TOUR, _id);
    }
    
    //////////////////////////////////////
    // Set a selected spot
    //////////////////////////////////////
    public bool setSelectedSpot(string _id)
    {
        return setSelectedId(SELECTED_ID_SPOT, _id);
    }
    
    //////////////////////////////////////
    // Set a selected division
    //////////////////////////////////////
    public bool setSelectedDivision(string _id, bool _forceEmpty = false)
    {
        // _forceEmpty lets callers clear the division; since division keys never clear the
        // dictionary, the event stays selected. An empty id still changes nothing when no division
        // was set.
        return setSelectedId(SELECTED_ID_EVENT_DIVISION, _id, _forceEmpty);
    }
    public bool setSelectedTourDivision(string _id, bool _forceEmpty = false)
    {
        return setSelectedId(SELECTED_ID_TOUR_DIVISION, _id, _forceEmpty);
    }
    
    //////////////////////////////////////
    // Set a selected round
    //////////////////////////////////////
    public bool setSelectedRound(BSEventMgtAction_round _item)
    {
        string _id = (_item == null) ? "" : _item.getId();
        return setSelectedRound(_id);
    }
    public bool setSelectedRound(string _id)
    {
        return setSelectedId(SELECTED_ID_EVENT_ROUND, _id);
    }

    //////////////////////////////////////
    // Handle a banner ad
    //////////////////////////////////////
    public virtual void insertAd(ISUIVerticalLayout _layout, string _prefab = "")
    {
    }
    //////////////////////////////////////
    // Users profile
    //////////////////////////////////////
    public virtual void showPage_user_compare(List<string> _ids, BSStatsFilter _filter = null)
    {
    }
    
    //////////////////////////////////////
    // Top safe area notch margin
    //////////////////////////////////////
    public static float GetTopSafeAreaMargin()
    {
        Rect _rSafeArea = ISUnityUtils.GetDeviceSafeArea();
        // Unity's safe area is measured from the bottom of the screen, so the top inset is the
        // screen height minus the safe area's top edge. Example: height 2436, safe area y 102 and
        // height 2290 give 44 pixels.
        float _y = Screen.height - (_rSafeArea.size.y + _rSafeArea.position.y);

        Debug.Log("INIT => Screen.height = "+Screen.height+", SafeArea.y = "+_rSafeArea.position.y+", SafeArea.height = "+_rSafeArea.size.y+", SafeArea.yMin = "+_rSafeArea.yMin+", SafeArea.yMax = "+_rSafeArea.yMax);
        
        Debug.Log("Margin BEFORE => "+_y);
        // Hard coded value of notch size moved to constant here
        if(_y < 0 || (_y == 0 && Application.platform == RuntimePlatform.IPhonePlayer)) {
            // A negative gap, or a zero gap on an iPhone player, falls back to SAFEAREA_MARGIN; a
            // zero gap on other platforms stays 0.
            _y = SAFEAREA_MARGIN;
        } else {
            // Measured gaps are rescaled by 2560 over the screen height: the 44-pixel example
            // becomes 44 × 2560 / 2436 ≈ 46.2, and a 20-pixel gap on a 1280-pixel-high screen
            // becomes 40.
            _y = _y * 2560f / Screen.height;
        }
        Debug.Log("Margin AFTER => "+_y);
        return _y;
    }
    
    //////////////////////////////////////
    // Bottom safe area notch margin
    //////////////////////////////////////
    public static float GetBottomSafeAreaMargin()
    {
        Rect _rSafeArea = ISUnityUtils.GetDeviceSafeArea();
        // The bottom inset is the safe area's y offset in raw pixels, not rescaled like the top
        // margin; negative values are clamped to 0.
        float _y = _rSafeArea.position.y;
        if(_y < 0) {
            _y = 0;
        }
        return _y;
    }

    //////////////////////////////////////
    // Init a rashgard color
    //////////////////////////////////////
    public static string InitRashguardColor(BSEventMgtHeatParticipant _rider, BSImg _img)
    {
        string _color = "";
        // Shows the image and applies the jersey colour when the rider's judging data yields a
        // non-empty one, otherwise hides it; unlike the Image overload, _rider and _img must not
        // be null, and any non-empty colour string is applied.
        if (!_rider.isJudgingEmpty())
        {
            _color = _rider.getJudging().getJerseyColor();
        }
        if (!string.IsNullOrEmpty(_color))
        {
            _img.gameObject.SetActive(true);
            _img.setColor(_color);
        }
        else
        {
            _img.gameObject.SetActive(false);
        }
        return _color;
    }
    
    //////////////////////////////////////
    // Init a rashgard color
    //////////////////////////////////////
    public static string InitRashguardColor(BSEventMgtHeatParticipant _rider, Image _img)
    {
        string _color = "";
        if (_rider != null && !_rider.isJudgingEmpty())
        {
            _color = _rider.getJudging().getJerseyColor();
        }
        // Here a colour counts only if ISStylesheet knows it, so an unknown name hides the image
        // and the empty string is returned instead of the raw name.
        bool _hascolor = ISStylesheet.HasColor(_color);
        // A null _img is accepted; the colour result is still computed and returned.
        if (_img != null)
        {
            _img.gameObject.SetActive(_hascolor);
            if (_hascolor)
            {
                _img.color = ISStylesheet.GetColor(_color);
            }
        }
        if (!_hascolor)
        {
            return "";
        }
        return _color;
    }
    
    //////////////////////////////////////
    // Check if an image exists
    //////////////////////////////////////
    public void checkImgExists(string _id, BSImg.S3Image _type, BSImg.S3Entity _entity, System.Action<bool> _callback, bool _useCache = false)
    {
        //////////////////////////////////////
        // Create the url
        //////////////////////////////////////
        string _url = BSAppConfig.CreateS3ImageURL(_id, _type, _entity, _useCache);
        
        // The URL comes from BSAppConfig for the id, image type and entity; the check runs as a
        // coroutine on this component, so _callback is answered only after the request finishes.
        StartCoroutine(checkRemoteFileExists(_url, _callback));
    }
    
    protected IEnumerator checkRemoteFileExists(string _url, System.Action<bool> _callback)
    {
        WWW _www = new WWW(_url);
        yield return _www;
        // False is the answer for any request error as well as for the placeholder.
        bool _exists = false;
        if (string.IsNullOrEmpty(_www.error))
        {
            // If the img is not found, the web service
            // will return a default 8x8 image.
            if (_www.texture.width != 8 || _www.texture.height != 8)
            {
                _exists = true;
            }
        }
        // The result goes through ISEventProcessor in both cases rather than calling _callback
        // from inside the coroutine.
        ISEventProcessor.QueueEvent<bool>(_callback, _exists);
    }
    
    
    

    protected void initLog(string _id)
    {
        // The file name is a timestamp from ISString.NowToString, an underscore, the id and .txt;
        // the app builds the full path from app_log and that name, and the directories are created
        // first.
        string _file = ISString.NowToString(true, true, true) + "_" + _id + ".txt";
        __logFileName = getApp().buildPersistentPath("app_log", _file);
        ISUtils.EnsureFilePathExists(__logFileName);
        // From the subscription below, every Unity log message is appended to this file until
        // closeLog; each further initLog call adds another subscription, and all of them write to
        // the newest file name.
        Debug.Log ("Log filename = "+__logFileName);
        
        ///////////////////////////////////////
        // Log callback to copy all log into the file
        ///////////////////////////////////////
        Application.logMessageReceived += logCallback;
    }
    
    protected void closeLog()
    {
        Debug.Log ("Close log");
        // Removes one subscription; __logFileName is kept, so canOpenLogFolder still returns true
        // afterwards on desktop.
        Application.logMessageReceived -= logCallback;
    }
    
    public void logCallback(string _logString, string _stackTrace, LogType _type)
    {
        // Each message becomes a block: a starred header with the log type and time, then the
        // message and the stack trace, each ending in a newline; a warning yields a header
        // starting with ********* [Warning] at.
        string _txt = "********* ["+_type.ToString()+"] at "+ISString.NowToString(true, true, false) +" *********\n";
        _txt += _logString +"\n";
        _txt += _stackTrace+"\n";
        
        ISUtils.AppendText(__logFileName, _txt);
    }
    public bool canOpenLogFolder()
    {
        // False until initLog has set a file name; after that only Windows, macOS or the editor
        // report true.
        if (ISString.IsEmpty(__logFileName))
        {
            return false;
        }
        if (ISUnityUtils.IsWindows() || ISUnityUtils.IsMac() || ISUnityUtils.IsEditor())
        {
            return true;
        }
        return false;
    }
    public void openLogFolder()
    {
        ISUnityUtils.OpenFileInExplorer(__logFileName);
    }
    
    //////////////////////////////////////
    // Format the version number
    //////////////////////////////////////
    public static string FormatVersionNumber(int _number)
    {
        string _strNumber = _number.ToString();
        // Splits the decimal digits by position: 123456 gives version 1.23.45 and build 6. The
        // number needs at least six digits or Substring throws, and digits after the sixth are
        // ignored; the localized template gets the version for %v and the build for %b.
        string _version = _strNumber.Substring(0,1) + "."+_strNumber.Substring(1,2)+"."+_strNumber.Substring(3,2);
        string _build = _strNumber.Substring(5,1);
        return ISLocalization.LocalizeAndReplace("judge_client_bottom_area_info", _version, "%v").Replace("%b", _build);
    }
    
    //////////////////////////////////////
    // Format the name of a participant
    //////////////////////////////////////
    public static string FormatHeatParticipantName(BSEventMgtHeatParticipant _participant, bool _forceFull = false)
    {
        string _name = "";
        if (_participant != null)
        {
            // Unless _forceFull, the name is passed through BSAppUIConfig.FormatName; the bid
            // number extension is appended in both cases, and a null participant gives the empty
            // string.
            _name = _participant.getName(false, false);
            if (!_forceFull)
            {
                _name = BSAppUIConfig.FormatName(_name);
            }
            _name = _participant.appendBidNumberExtension(_name);
        }
        return _name;
    }
    
    //////////////////////////////////////
    // Show banner ad
    //////////////////////////////////////

    public virtual void showAdBanner(bool _show)
    {
    }
    
    //////////////////////////////////////
    // Subscription
    //////////////////////////////////////
    public static void OpenSubscriptionPopup(string _origin, BSPayWall.SubscriptionLevel _lvl)
    {
        // Dispatches to the instance's virtual popupSubscription, which does nothing in this
        // class.
        GetInstance().popupSubscription(_origin, _lvl);
    }
    public virtual void popupSubscription(string _origin, BSPayWall.SubscriptionLevel _lvl)
    {
    }

    //////////////////////////////////////
    // Download sprite - admob does not provide any mehtod to
    // download image...
    //////////////////////////////////////
    public void downloadSprite(string _url, System.Action<Sprite> _callback)
    {
        // Runs on this component as a coroutine; _callback receives the sprite or null through
        // ISEventProcessor.
        StartCoroutine (downloadSpriteRaw (_url, _callback));
    }

    protected IEnumerator downloadSpriteRaw(string _url, System.Action<Sprite> _callback)
    {
        WWW _www = new WWW(_url);
        yield return _www;
        // The image counts as missing until a texture other than the 8x8 placeholder arrives; only
        // then is a sprite built.
        bool _missing = true;
        Sprite _spr = null;
        if (string.IsNullOrEmpty(_www.error))
        {
            // If the img is not found, the web service
            // will return a default 8x8 image.
            if (_www.texture.width != 8 || _www.texture.height != 8)
            {
                _missing = false;
            }
        }
        // On a request error the image stays missing, so no sprite is made and the callback
        // receives null.
        if (!_missing)
        {
            // The sprite covers the whole downloaded texture with its pivot at the centre (0.5,
            // 0.5).
            _spr = Sprite.Create (_www.texture, new Rect (0.0f, 0.0f, _www.texture.width, _www.texture.height), new Vector2 (0.5f, 0.5f)
                          );
        }
        ISEventProcessor.QueueEvent<Sprite>(_callback, _spr);
    }
    
    
    public static string Format_TeamRosterSize(int _size)
    {
        // Three keys: 0 uses the empty text, 1 the singular, and any other size, negative ones
        // included, the plural with the size in %v; 5 fills %v with 5.
        string _txt = "";
        if (_size == 0)
        {
            _txt = ISLocalization.Localize("list_item_athlete_info_roster_empty");
        }
        else if (_size == 1)
        {
            _txt = ISLocalization.Localize("list_item_athlete_info_roster_one");
        }
        else
        {
            _txt = ISLocalization.LocalizeAndReplace("list_item_athlete_info_roster_multi", _size, "%v");
        }
        return _txt;
    }
    
    public static string Format_SportGroup(BSApp.SportGroup _sport)
    {
        // Localization keys are built from the enum name, so renaming a SportGroup or Sport member
        // needs matching keys.
        return ISLocalization.Localize("common_sport_group_" + _sport.ToString());
    }
    public static string Format_Sport(BSApp.Sport _sport)
    {
        return ISLocalization.Localize("common_sport_name_" + _sport.ToString());
    }

    public static string Format_AgeClass(BSAgeClass _class, bool _fullDescription = false)
    {
        // A null class gives the empty string.
        if (_class == null)
        {
            return "";
        }
        // Gender picks the key part: coed by default, girls or women for woman and boys or men for
        // man depending on isYoung.
        string _gender = "coed";
        if (_class.getGender() == BSAgeClass.Gender.woman)
        {
            _gender = _class.isYoung() ? "girls" : "women";
        }
        else if (_class.getGender() == BSAgeClass.Gender.man)
        {
            _gender = _class.isYoung() ? "boys" : "men";
        }

        int _ageFirst = 0;
        int _ageSecond = 0;
        string _suffix = "";
        // Range uses min and max, under uses max only, above uses min only; a class that is none
        // of these gets no suffix and age 0.
        if (_class.isRange())
        {
            _suffix = "_range";
            _ageFirst = _class.getAgeMin();
            _ageSecond = _class.getAgeMax();
        }
        else if (_class.isUnder())
        {
            _suffix = "_under";
            _ageFirst = _class.getAgeMax();
        }
        else if (_class.isAbove())
        {
            _suffix = "_above";
            _ageFirst = _class.getAgeMin();
        }

        // Example: a young woman class from 10 to 12 with _fullDescription false uses key
        // common_ageclass_girls_range with %v 10 and %m 12; without a range, %m, if present,
        // becomes 0.
        return ISLocalization.LocalizeAndReplace((_fullDescription ? "common_ageclass_full_" : "common_ageclass_") + _gender + _suffix, _ageFirst, "%v").Replace("%m", _ageSecond.ToString());
    }

    public static string Format_TeamName(BSUser _team, bool _addSport = true, bool _addAge = true)
    {
        string _txt = _team.getName();
        // Only teams get a suffix; any other user returns getName unchanged. A team with both
        // flags gives Name (Sport, AgeClass), and when the joined text is empty no brackets are
        // added.
        if (_team.isTeam())
        {
            List<string> _list = new List<string>();
            if (_addSport)
            {
                _list.Add(Format_Sport(_team.getSport()));
            }
            if (_addAge)
            {
                _list.Add(Format_AgeClass(_team.getTeamAgeClassObj()));
            }

            string _ext = ISString.Serialize(_list, ", ", true);
            if (!ISString.IsEmpty(_ext))
            {
                _txt += " (" + _ext + ")";
            }
        }
        return _txt;
    }
}
