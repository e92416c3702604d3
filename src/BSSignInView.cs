/*
 * Sign-in form view that passes the forgot-password, sign-up and event crew buttons to its
 * controller and reads and sets the remember-me toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using ISToolkit;

public class BSSignInView : BSAppScreenPageFormView
{
	public Toggle m_rememberMe;

	protected BSSignInController getCtrl()
	{
		return __ctrl as BSSignInController;
	}

	public void open()
	{
		showScreen();
	}

	public void onForgotPassword()
	{
		getCtrl().onForgotPassword();
	}

	public void onSignUp()
	{
		getCtrl().onSignUp();
	}

	public void onBtnEventCrew()
	{
		getCtrl().onBtnEventCrew();
	}

	public void setRememberMe(bool _on)
	{
		if (m_rememberMe != null)
		{
			m_rememberMe.isOn = _on;
		}
	}

	public bool getRememberMe()
	{
		// Reads as false when no toggle is assigned.
		return (m_rememberMe != null && m_rememberMe.isOn);
	}
}
