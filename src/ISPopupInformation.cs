using System;
using System.Collections.Generic;

/// <summary>
/// Generic popup "popup_information": a text with Ok; every button closes it and calls the
/// callback (if any).
/// </summary>
public class ISPopupInformation : ISPopupGeneric
{
	protected Action __callback;

	public override string getName()
	{
		return BSAppUI.POPUP_INFORMATION;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action;
		m_text.text = ISLocalization.Localize(getParamString("text"));
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback);
	}
}
