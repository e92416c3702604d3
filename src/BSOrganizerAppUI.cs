/*
 * Builds the organizer application and its UI on top of the admin UI. createApplication wires a
 * BSOrganizerApp to this controller, initialises it and hands it the judging network manager.
 * createScreenControllers then adds the organizer's screen controllers after the base admin set.
 * showMenu picks a menu from the sign-in state, the confirmed email and the cached selected
 * organization, then shows, hides and relabels items from the current organization's settings. The
 * last-event shortcut is filled by setSelectedEvent, which caches each selected event id, and used
 * by showPageFromMenu, which reopens that event.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrganizerAppUI : BSAdminAppUI {
    //--------------------- judge - net ---------------------
    public BSJudgingNetworkMgr m_networkMgr;

    /// <summary>
    /// Order matters: the UI controller is set before init, and the judging manager is attached
    /// only after init, so init runs without it.
    /// </summary>
    protected override ISApplication createApplication() {
        BSOrganizerApp app = new BSOrganizerApp();
        app.setUIController(this);
        app.init();
        //--------------------- judge - net ---------------------
        app.initJudgingMgr(m_networkMgr);
        return app;
    }

    protected override string getAppType() {
        // This organizer UI identifies itself with the operator app-type constant.
        return APP_TYPE_OPERATOR;
    }

    public BSOrganizerApp getApp() {
        // The as cast returns null, rather than throwing, when __app is some other ISApplication
        // type.
        return __app as BSOrganizerApp;
    }

    protected override void createScreenControllers() {
        // The base admin screens are added first, then the organizer-specific ones. Each
        // controller gets the app from getApp(), so it receives whatever __app holds at the moment
        // this runs.
        base.createScreenControllers();

        addScreenController( new BSScoringSingleGameController(getApp(), this));
        addScreenController( new BSRosterListController(getApp(), this));

        //----- MEMBERSHIP/MEMBERS
        addScreenController( new BSMemberRaceNumberController(getApp(), this));
        addScreenController( new BSMemberEditUserController(getApp(), this));
        addScreenController( new BSMemberEditController(getApp(), this));
        addScreenController( new BSMemberSearchController(getApp(), this));
        addScreenController( new BSMemberListController(getApp(), this));

        //--- MEMBERSHIPS
        addScreenController( new BSMembershipTypeAddController(getApp(), this));
        addScreenController( new BSMembershipMenuController(getApp(), this));
        addScreenController( new BSMembershipAddController(getApp(), this));
        addScreenController( new BSMembershipListController(getApp(), this));

        //--- TOURS
        addScreenController( new BSTourDivisionsController(getApp(), this));
        addScreenController( new BSTourDivisionStopEditController(getApp(), this));
        addScreenController( new BSTourDivisionStopAddController(getApp(), this));
        addScreenController( new BSTourMenuController(getApp(), this));
        addScreenController( new BSTourRankingController(getApp(), this));
        addScreenController( new BSTourDivisionMenuController(getApp(), this));
        addScreenController( new BSTourDivisionEditController(getApp(), this));

        //--- REWARDS
        addScreenController( new BSOrgRewardEditController(getApp(), this));
        addScreenController( new BSOrgRewardAddController(getApp(), this));
        addScreenController( new BSOrgRewardListController(getApp(), this));

        //--- TEAMS
        addScreenController( new BSOrgTeamListController(getApp(), this));

        //--- TEMPLATES
        addScreenController( new BSOrgTplHeatDrawEditController(getApp(), this));
        addScreenController( new BSOrgTplHeatDrawAddController(getApp(), this));
        addScreenController( new BSOrgTplHeatDrawListController(getApp(), this));

        addScreenController( new BSOrgTplDivisionEditController(getApp(), this));
        addScreenController( new BSOrgTplDivisionAddController(getApp(), this));
        addScreenController( new BSOrgTplDivisionListController(getApp(), this));

        addScreenController( new BSOrgAgeClassAddController(getApp(), this));
        addScreenController( new BSOrgAgeClassListController(getApp(), this));


        addScreenController( new BSOrgListController(getApp(), this));
        addScreenController( new BSOrgMenuController(getApp(), this));
        addScreenController( new BSOrgEditController(getApp(), this));
        addScreenController( new BSOrgEditPaymentController(getApp(), this));

        addScreenController( new BSPresentationController(getApp(), this ));

        addScreenController( new BSSignInController(getApp(), this ));
        addScreenController( new BSSignUpController(getApp(), this ));
        addScreenController( new BSSignUpConfirmEmailController(getApp(), this ));

        addScreenController( new BSDivisionAddMultiController(getApp(), this ));
        addScreenController( new BSDivisionAddController(getApp(), this ));
        addScreenController( new BSDivisionEditController(getApp(), this));

        addScreenController( new BSAdminEventsController(getApp(), this));
        addScreenController( new BSAdminToursController(getApp(), this));

        //----------------- JUDGING --------------------
        addScreenController( new BSHeadJudgeScoringController(getApp(), this));
        addScreenController( new BSJudgePbpController(getApp(), this));
        addScreenController( new BSJudgePriorityController(getApp(), this));
        addScreenController( new BSJudgeReplayOperatorController(getApp(), this));
        addScreenController( new BSJudgeBeachController(getApp(), this));
        addScreenController( new BSJudgeScoringController(getApp(), this));

        addScreenController( new BSHeadJudgeServerController(getApp(), this));
        addScreenController( new BSJudgeClientController(getApp(), this));

        //----------- EVNT -----------
        addScreenController( new BSEventRegOrdersController(getApp(), this));

        addScreenController( new BSEventRegDiscountListController(getApp(), this));
        addScreenController( new BSEventRegDiscountAddController(getApp(), this));

        addScreenController( new BSEventAddController(getApp(), this));
        addScreenController( new BSEventMenuController(getApp(), this));
        addScreenController( new BSEventDivisionsController(getApp(), this));

        addScreenController( new BSEventReviewController(getApp(), this));
        addScreenController( new BSEventSummaryController(getApp(), this));
        addScreenController( new BSEventScheduleController(getApp(), this));

        addScreenController( new BSEventEditController(getApp(), this));

        addScreenController( new BSParticipantListController(getApp(), this));
        addScreenController( new BSParticipantEditController(getApp(), this));

        addScreenController( new BSUserRosterEditController(getApp(), this));

        addScreenController( new BSEventActionListController(getApp(), this));
        addScreenController( new BSEventActionAddController(getApp(), this));
        addScreenController( new BSEventActionEditController(getApp(), this));

        addScreenController( new BSEventActionEditSeedingController(getApp(), this));

        addScreenController( new BSUserSearchOrAddController(getApp(), this));
        addScreenController( new BSUserMatchController(getApp(), this));

        //------ SPOT ------
        addScreenController( new BSSpotSearchController(getApp(), this));

        //------- ROUNDS/HEAT --------
        addScreenController( new BSEventRoundResultsController(getApp(), this));
        addScreenController( new BSEventRoundsController(getApp(), this));
        addScreenController( new BSEventHeatsController(getApp(), this));
        addScreenController( new BSEventHeatScoresController(getApp(), this));

        addScreenController( new BSUserAddController(getApp(), this));
    }

    public override float showMenu( BSMenuController.Menu _menu, string _selectedScreen, bool _bannerAd = false) {
        // Without a menu controller nothing is opened and a height of 0 is returned.
        if( __menuCtrl != null) {
            bool ok = getApp().isUserSignedIn()
                      && getApp().isUserEmailConfirmed();
            string selectedOrg = getApp().cache_getSelectedOrg();

            // The caller's _menu argument is replaced here. The main menu is used only when the
            // user is signed in, the email is confirmed and an organization is selected in the
            // cache. For example, a signed-in user with no cached organization gets no menu.
            if( ok && !ISString.IsEmpty( selectedOrg)) {
                _menu = BSMenuController.Menu.Main;
            } else {
                _menu = BSMenuController.Menu.None;
            }

            // Single-game scoring and the head-judge scoring and server screens override the
            // choice above and always hide the menu, whatever the sign-in state.
            if( _selectedScreen == SCREEN_NAME_PAGE_SCORING_SINGLEGAME
                 || _selectedScreen == SCREEN_NAME_PAGE_HEADJUDGE_SCORING
                 || _selectedScreen == SCREEN_NAME_PAGE_HEADJUDGE_SERVER)
            {
                _menu = BSMenuController.Menu.None;
            }

            float menuHeight = __menuCtrl.openMenu( _menu, _selectedScreen, _bannerAd, m_alwaysShowBottomMenu);

            // The last-event shortcut is shown only while an event id is cached, which
            // setSelectedEvent keeps current.
            bool cacheOk = !ISString.IsEmpty( getApp().cache_getLastEvent());
            __menuCtrl.showMenuItem( SCREEN_NAME_PAGE_ADMIN_LAST_EVENT, cacheOk);

            bool withTours = getApp().currentOrganizationUseTours();
            __menuCtrl.showMenuItem( SCREEN_NAME_PAGE_ADMIN_TOUR_LIST, withTours);

            bool withMembership = getApp().currentOrganizationUseMemberships();
            __menuCtrl.showMenuItem( SCREEN_NAME_PAGE_MEMBER_SEARCH, withMembership);

            // Unlike the other checks, this reads the organization through the BSAdminApp
            // singleton rather than getApp(). A light organization shows the team list and
            // switches the events and organization menu labels to their _light keys.
            bool bLight = BSAdminApp.Instance.currentOrganizationIsLight();
            __menuCtrl.showMenuItem( SCREEN_NAME_PAGE_ORG_TEAM_LIST, bLight);
            string labelEvents = bLight ? "org_menu_btn_events_light" : "org_menu_btn_events";
            string labelOrg = bLight ? "org_menu_btn_org_light" : "org_menu_btn_org";

            // _localize marks the label as a localization key rather than display text.
            __menuCtrl.setMenuLabel( SCREEN_NAME_PAGE_ADMIN_EVENT_LIST, labelEvents, _localize:true);
            __menuCtrl.setMenuLabel( SCREEN_NAME_PAGE_ORG_EDIT, labelOrg, _localize:true);

            return menuHeight;
        }
        return 0;
    }

    public override void showPageFromMenu(string _screenCode) {
        // The last-event entry is handled here because it needs the cached event id. If the cache
        // is empty the click does nothing. Every other screen code goes to the base handler.
        if ( _screenCode == SCREEN_NAME_PAGE_ADMIN_LAST_EVENT) {
            string eventId = getApp().cache_getLastEvent();
            if( !ISString.IsEmpty( eventId)) {
                showPage_event_admin(true, eventId, true);
            }
        } else {
            base.showPageFromMenu(_screenCode);
        }
    }

    public override bool setSelectedEvent(string _id) {
        // The id is cached before the selection is applied, so the last-event shortcut points to
        // it even when setSelectedId returns false.
        getApp().cache_setLastEvent( _id);
        return setSelectedId( SELECTED_ID_EVENT, _id, false);
    }

}// class
