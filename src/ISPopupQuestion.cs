using System;
using System.Collections.Generic;

/// <summary>
/// Generic popup "popup_question": a text with Ok / Cancel; the callback gets true for Ok.
/// </summary>
public class ISPopupQuestion : ISPopupGeneric
{
	protected Action<bool> __callback;

	public override string getName()
	{
		return BSAppUI.POPUP_QUESTION;
	}

	protected override void initContent()
	{
		__callback = getParam("callback") as Action<bool>;
		m_text.text = ISLocalization.Localize(getParamString("text"));
	}

	protected override void answer(bool _ok)
	{
		closePopup();
		ISEventProcessor.QueueEvent(__callback, _ok);
	}
}
