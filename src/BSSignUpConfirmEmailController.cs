/*
 * Email confirmation step of sign-up. The page takes the address from the screen params, shows it
 * in the view and submits the entered code for that address. A correct code leads to the home
 * screen, and a code that does not match offers to send a new one. Resending reports success, an
 * already confirmed address or a generic retry message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using ISToolkit;

public class BSSignUpConfirmEmailController : BSAdminAppScreenPageFormCtrl
{
    public const string PARAM_EMAIL = "email";

    protected string __email = "";

    public BSSignUpConfirmEmailController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    protected BSSignUpConfirmEmailView getView()
    {
        return __view as BSSignUpConfirmEmailView;
    }

    public override string getScreenCode()
    {
        return "page_signup_confirm_email";
    }

    protected void initFromParams(Dictionary<string, object> _params)
    {
        // A missing key gives an empty address, which both the resend and the verify requests then
        // use.
        string email = _params.ContainsKey(PARAM_EMAIL) ? _params[PARAM_EMAIL] as string : "";
        updateParams(email);
    }

    protected void updateHistoryParams()
    {
        getUICtrl().updateCurrentScreenParamsValue(PARAM_EMAIL, __email);
    }

    protected void updateParams(string _email)
    {
        __email = _email;

        updateHistoryParams();
    }

    protected override void openRaw(Dictionary<string, object> _params = null, bool _fromReload = false)
    {
        initFromParams(_params);

        initHeaders("");

        getUICtrl().hideMenu();
        getView().resizeContent(0, getUICtrl().getTopBarHeight(false));
        getView().showScreen();

        getView().setEmail(__email);

        __app.onScreenOpened(getScreenCode(), "");
    }

    public void onResendCode()
    {
        getApp().appUserAdmin_resendEmailCode(__email, (_error) => {
            // Default message for any error other than the two handled here; in this call
            // ERROR_BAD_KEY is shown as an already confirmed address.
            string txt = "signup_popup_error_retry";
            if (_error == BSApp.ERROR_NONE)
            {
                txt = "check_email_popup_resend_ok";
            } else if (_error == BSApp.ERROR_BAD_KEY)
            {
                txt = "check_email_popup_resend_already_confirmed";
            }
            getUICtrl().popupInformation("check_email_popup_title", txt, null, "");
        });
    }

    protected override void applyChanges(Dictionary<string, string> _values)
    {
        // In this call ERROR_BAD_KEY is shown as a code that does not match; accepting the
        // question sends a new code through onResendCode.
        getApp().appUserAdmin_verifyEmail(__email, _values["code"], (_error) => {
            if (_error == BSApp.ERROR_NONE)
            {
                getApp().showHome(true);
            } else if (_error == BSApp.ERROR_BAD_KEY)
            {
                getUICtrl().popupQuestion("check_email_popup_title", "check_email_popup_error_nomatch", (_ok) => {
                    if (_ok)
                    {
                        onResendCode();
                    }
                });
            } else
            {
                getUICtrl().popupInformation("check_email_popup_title", "check_email_popup_error_retry", null, "");
            }
        });
    }
}
