using System.Collections.Generic;

/// <summary>
/// Sign-up screen that creates a login account and a new organization with its first user.
/// </summary>
public class BSSignUpController : BSAdminAppScreenPageFormCtrl
{
    #region Functions generic

    public BSSignUpController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) { }

    /// <summary>
    /// The the view of this screen.
    /// </summary>
    protected BSSignUpView getView()
    {
        return __view as BSSignUpView;
    }

    /// <summary>
    /// Get the screen code of the screen managed by this controller.
    /// </summary>
    /// <returns></returns>
    public override string getScreenCode()
    {
        return "page_signup";
    }

    /// <summary>
    /// Open the screen with the param as input.
    /// </summary>
    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initHeaders("");

        // Make sure all menus are hidden
        getUICtrl().hideMenu();

        // Resize this page & open it.
        getView().resizeContent(0f, getUICtrl().getTopBarHeight(false));
        getView().open();

        // The sport options are reloaded on every open, so the list matches the app's current
        // sport groups.
        getView().initSportList(getApp().getOptionsForSportGroups());

        __app.onScreenOpened(getScreenCode(), "");
    }

    /// <summary>
    /// Open the terms page.
    /// </summary>
    public void onTerms()
    {
        getApp().openTermsOfUse();
    }

    /// <summary>
    /// Open the privacy policy page.
    /// </summary>
    public void onPrivacy()
    {
        getApp().openPrivacyPolicy();
    }

    /// <summary>
    /// Apply changes in the form.
    /// </summary>
    protected override void applyChanges(Dictionary<string, string> _values)
    {
        // Check that email is not already in use!
        getApp().appUserAdmin_checkEmailAndOrg(
            _values["email"],
            _values["org_name"],
            delegate (int _error)
            {
                // This is a chain of three calls: the email and org check, then the Firebase
                // account, then the AWS organization and user. Each step runs only when the
                // previous one returned 0.
                if (_error == BSApp.ERROR_NONE)
                {
                    // Creat account in Firebase
                    getApp().signUp(
                        _values["email"],
                        _values["password"],
                        delegate (int _errorFirebase, string _firebaseId)
                        {
                            // The Firebase id from this step is what links the AWS user to the
                            // login account.
                            if (_errorFirebase == BSApp.ERROR_NONE)
                            {
                                // Create the user & its organization account in AWS.
                                getApp().appUserAdmin_createOrgAndUser(
                                    _firebaseId,
                                    _values["name"],
                                    _values["email"],
                                    _values["org_name"],
                                    _values["org_sport"],
                                    delegate (int _errorCreate)
                                    {
                                        if (_errorCreate == BSApp.ERROR_NONE)
                                        {
                                            // The remember flag is always true after sign-up,
                                            // unlike sign-in, where the checkbox decides.
                                            getApp().startSession(_firebaseId, _values["email"], _values["password"], true);
                                        }
                                        else
                                        {
                                            UnityEngine.Debug.LogError("Error while creating the account: " + _errorCreate);
                                            // Both later failures show the same retry popup; only
                                            // the log says which step failed.
                                            getUICtrl().popupInformation("signup_popup_title", "signup_popup_error_retry");
                                        }
                                    }
                                );
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("Error while signin up to Firebase: " + _errorFirebase);
                                getUICtrl().popupInformation("signup_popup_title", "signup_popup_error_retry");
                            }
                        }
                );
                }
                else if (_error == BSApp.ERROR_EXISTS)
                {
                    // Email already in use :)
                    getUICtrl().popupQuestion(
                        "signup_popup_title",
                        "signup_popup_error_already_used",
                        delegate (bool _ok)
                        {
                            // Declining leaves the user on the sign-up form with the values kept.
                            if (_ok)
                            {
                                getUICtrl().showPage_signIn(true);
                            }
                        });
                }
                else if (_error == BSApp.ERROR_BAD_KEY)
                {
                    // Org name already used.
                    getView().setFieldError("org_name", "signup_popup_error_org_exists");
                }
                else
                {
                    // An error happenned?
                    UnityEngine.Debug.LogError("Error while checking: " + _error);
                    // Any code other than 0, -2 or -3 ends here.
                    getUICtrl().popupInformation("signup_popup_title", "signup_popup_error_retry");
                }
            }
        );
    }

    #endregion
}
