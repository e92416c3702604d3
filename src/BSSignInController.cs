using System.Collections.Generic;

/// <summary>
/// Sign-in screen: it restores remembered credentials, signs in, starts the session and handles
/// password recovery.
/// </summary>
public class BSSignInController : BSAdminAppScreenPageFormCtrl
{
    #region Constants

    public const string PARAM_AUTO_SUBMIT = "auto";

    #endregion

    #region Functions generic

    public BSSignInController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) { }

    /// <summary>
    /// The the view of this screen.
    /// </summary>
    protected BSSignInView getView()
    {
        return __view as BSSignInView;
    }

    /// <summary>
    /// Get the screen code of the screen managed by this controller.
    /// </summary>
    /// <returns></returns>
    public override string getScreenCode()
    {
        return "page_signin";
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
        getUICtrl().setTopBarTitle("", false, true);
        getView().open();
        __app.onScreenOpened(getScreenCode(), "");

        //Check if we need to try to connect right away.
        bool tmpAuto = false;    // For now, we are not using this pages anymore. Not sure this is still used in this way.

        string tmpUser = getApp().cache_getAuthEmail();
        string tmpPwd = getApp().cache_getAuthPassword();
        bool tmpRemember = getApp().cache_getAuthRemember();

        // The checkbox always reflects the cached flag, but the cached email and password fill the
        // form only when remember is on.
        getView().setRememberMe(tmpRemember);

        if (tmpRemember)
        {
            getView().setFormValue("email", tmpUser);
            getView().setFormValue("password", tmpPwd);
        }

        // Both cached values must be non-empty before an automatic submit is considered.
        if (!string.IsNullOrEmpty(tmpUser) && !string.IsNullOrEmpty(tmpPwd))
        {
            if (tmpAuto)
            {
                // Never submits while a popup is open, so the sign-in result does not land under
                // another dialog.
                if (!getUICtrl().isPopupOpen())
                {
                    getView().onFormSubmit();
                }
                else
                {
                    UnityEngine.Debug.LogError("Popup is opened!");
                }
            }
        }
    }

    /// <summary>
    /// Called when requesting a password recovery.
    /// </summary>
    public void onForgotPassword()
    {
        string tmpEmail = getView().getFormValue("email");
        // An empty email gets a prompt instead of a recovery request.
        if (string.IsNullOrEmpty(tmpEmail))
        {
            // Open popup asking to add value in the form
            getUICtrl().popupInformation("signin_forget_password_title", "signin_forget_password_input_email");
        }
        else
        {
            // Ask confirmation
            getUICtrl().popupQuestion(
                "signin_forget_password_title",
                ISLocalization.LocalizeAndReplace("signin_forget_password_confirmation", tmpEmail),
                delegate (bool _ok)
                {
                    if (_ok)
                    {
                        // Uses the email captured when the button was pressed, not the field's
                        // value at confirmation time.
                        getApp().startPasswordRecovery(tmpEmail, delegate (int _error) {
                            // Only 0 counts as success; every other code shows the same error
                            // text.
                            string tmpMsg = (_error == BSApp.ERROR_NONE) ?
                                "signin_forget_password_ok" :
                                "signin_forget_password_error";

                            getUICtrl().popupInformation("signin_forget_password_title", tmpMsg);
                        });
                    }
                });
        }
    }

    /// <summary>
    /// Apply changes in the form.
    /// </summary>
    protected override void applyChanges(Dictionary<string, string> _values)
    {
        // On form submit - Try to connect
        string tmpEmail = _values["email"];
        string tmpPwd = _values["password"];

        getApp().signIn(
            tmpEmail,
            tmpPwd,
            delegate (int _error, string _userId)
            {
                if (_error != BSApp.ERROR_NONE)
                {
                    // A bad key gets the password-specific message; any other error gets the
                    // generic one, both shown on the password field.
                    string tmpMsg = (_error == BSApp.ERROR_BAD_KEY) ?
                        "signin_error_password" :
                        "signin_error_other";

                    getView().setFieldError("password", tmpMsg);
                    return;
                }

                // Success => Switch to next screen
                bool tmpRemember = getView().getRememberMe();
                // Reached only when the error is 0; the remember choice is read at this moment,
                // not when the form was submitted.
                getApp().startSession(_userId, tmpEmail, tmpPwd, tmpRemember);
            }
        );
    }

    /// <summary>
    /// Open the Signup page
    /// </summary>
    public void onSignUp()
    {
        getUICtrl().showPage_signUp();
    }

    /// <summary>
    /// Open the Launcher scene.
    /// </summary>
    public void onBtnEventCrew()
    {
        getUICtrl().openLauncherScene();
    }

    #endregion
}
