/// <summary>
/// Admin page controller whose view is a content view (no list).
/// </summary>
public abstract class BSAdminAppScreenPageContentCtrl : BSAdminAppScreenPageCtrl
{
	public BSAdminAppScreenPageContentCtrl(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}
}
