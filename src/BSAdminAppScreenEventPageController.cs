/// <summary>
/// List screen about one division of the selected event; the top-bar title button switches the
/// division.
/// </summary>
public abstract class BSAdminAppScreenEventPageController : BSAdminAppScreenPageListCtrl
{
	public BSAdminAppScreenEventPageController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl)
	{
	}

	/// <summary>
	/// Asks for another division of the event, selects it and opens this screen again for it
	/// (through canClose, not added to the history).
	/// </summary>
	public void onTopBarChangeDivision()
	{
		string current = getUICtrl().getSelectedEventDivision();
		getUICtrl().popupInputSelectDivision("event_division_select_popup_title", "event_division_select_popup_label", delegate (bool _ok, string _id)
		{
			if (!_ok || ISString.IsEmpty(_id) || _id == current)
			{
				return;
			}
			getUICtrl().setSelectedDivision(_id);
			getUICtrl().showScreen(getScreenCode(), null, false, false, false, true);
		}, current);
	}

	/// <summary>
	/// Without a division (or template) id the user is asked to choose a division first; otherwise
	/// the content is reloaded.
	/// </summary>
	protected void checkIfEmptyThenLoad(bool _fromReload)
	{
		if (ISString.IsEmpty(__id))
		{
			onTopBarChangeDivision();
			return;
		}
		reloadContent(_fromReload);
	}
}
