/*
 * Opens a presentation page with the menu hidden and its content resized to zero, tells the app
 * the page opened under its screen code, and moves on to sign-in when onNext is called.
 */
using Firebase;
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BSPresentationController : BSAdminAppScreenPageCtrl {
    public BSPresentationController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) { }

    /// <summary>
    /// `as` yields null for any other view type, so openRaw would then throw.
    /// </summary>
    protected BSPresentationView getView() { return __view as BSPresentationView; }

    public override string getScreenCode() { return "page_presentation"; }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false) {
        initHeaders("");
        getUICtrl().hideMenu();
        getView().resizeContent(0, 0);
        getView().showScreen();

        __app.onScreenOpened(getScreenCode(), "");
    }

    public void onNext() {
        getApp().showSignIn();
    }
}
