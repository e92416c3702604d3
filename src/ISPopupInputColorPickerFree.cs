/// <summary>
/// Generic popup "popup_input_colorpicker_free": any colour ("#RRGGBB" or a name) for the field (config);
/// setValue types it; the callback gets (ok, value).
/// </summary>
public class ISPopupInputColorPickerFree : ISPopupInputText
{
	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_COLORPICKERFREE;
	}
}
