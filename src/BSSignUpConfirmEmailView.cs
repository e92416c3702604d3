/*
 * Confirmation page view that puts the address into a localized subtitle and passes the resend
 * button to its controller.
 */
using UnityEngine;
using ISToolkit;

public class BSSignUpConfirmEmailView : BSAppScreenPageFormView
{
	public BSText m_lbl;

	protected BSSignUpConfirmEmailController getCtrl()
	{
		return __ctrl as BSSignUpConfirmEmailController;
	}

	public void onResendCode()
	{
		getCtrl().onResendCode();
    }

    public void setEmail(string _email)
	{
		m_lbl.setTextAndReplace("check_email_form_subtitle", _email);
	}
}
