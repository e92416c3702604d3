/// <summary>
/// Form controller of the admin app: app and UI typed as their admin classes.
/// </summary>
public abstract class BSAdminAppScreenPageFormCtrl : BSAppScreenPageFormCtrl
{
	/// <summary>
	/// Round template the form was built from (round-adding forms).
	/// </summary>
	protected BSRoundTemplate __template;

	public BSAdminAppScreenPageFormCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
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
