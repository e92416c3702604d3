/// <summary>
/// List controller of the admin app: app and UI typed as their admin classes.
/// </summary>
public abstract class BSAdminAppScreenPageListCtrl : BSAppScreenPageListCtrl
{
	public BSAdminAppScreenPageListCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}

	protected new BSAdminApp getApp()
	{
		return __app as BSAdminApp;
	}

	protected new BSAdminAppUI getUICtrl()
	{
		return __uiCtrl as BSAdminAppUI;
	}
}
