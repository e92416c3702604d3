using UnityEngine.UI;

/// <summary>
/// Generic popup "popup_input_colorlist": a list of colours (config: default = the current
/// comma-separated names, palette = the names offered); setValue types the whole list; the
/// callback gets (ok, comma-separated names).
/// </summary>
public class ISPopupInputColorList : ISPopupInputText
{
	public Text m_palette;

	public override string getName()
	{
		return BSAppUI.POPUP_INPUT_COLORLIST;
	}

	protected override void initContent()
	{
		base.initContent();
		BSDataFieldDescriptor field = getParamField("config");
		m_palette = ensureText(m_palette, "m_palette");
		m_palette.text = (field != null) ? field.palette : "";
	}
}
