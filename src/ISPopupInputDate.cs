/// <summary>
/// Generic popup "popup_input_date": one date field (config) shown with its title and value;
/// setValue types into it; the callback gets (ok, value).
/// </summary>
public class ISPopupInputDate : ISPopupInputText
{
	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_DATE;
	}
}
