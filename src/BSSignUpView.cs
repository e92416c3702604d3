/*
 * Sign-up form view that fills the sport dropdown, passes the terms and privacy links to its
 * controller and adds email and password checks to the base form validation.
 */
using UnityEngine;
using System.Collections.Generic;
using ISToolkit;

public class BSSignUpView : BSAppScreenPageFormView
{
	public ISDropdown m_dropdown;

    protected BSSignUpController getCtrl()
	{
		return __ctrl as BSSignUpController;
	}

	public void initSportList(Dictionary<string, string> _options)
	{
		if (m_dropdown != null)
		{
			m_dropdown.initOptions(_options, false);
		}
	}

	public void open()
	{
        showScreen();
    }

    public void onTerms()
    {
        getCtrl().onTerms();
    }

    public void onPrivacy()
    {
        getCtrl().onPrivacy();
    }

    public override bool validateForm()
    {
        bool result = base.validateForm();
        // The extra checks run only when base validation passes, and all three run so that each
        // failing field gets its own error. For example, "abc" confirmed as "abd" flags both the
        // length and the mismatch.
        if (result)
        {
            // Check email
            if (!ISString.IsValidEmail(getFormValue("email")))
            {
                setFieldError("email", "common_form_error_email_bad");
                result = false;
            }

            string pwd = getFormValue("password");
            // Passwords need at least six characters.
            if (pwd.Length < 6)
            {
                setFieldError("password", "common_form_error_password_too_short");
                result = false;
            }

            string pwdConf = getFormValue("password_confirm");
            if (pwd != pwdConf)
            {
                setFieldError("password_confirm", "common_form_error_password_not_same");
                result = false;
            }
        }
        return result;
    }
}
