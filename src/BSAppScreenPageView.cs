using UnityEngine;

/// <summary>
/// Base view of the app's pages: which menu the page uses (in the top bar, or at the bottom when
/// m_menuBottom) and the margins the headers leave it.
/// </summary>
public class BSAppScreenPageView : ISUIScreenView
{
	public BSMenuController.Menu m_menu;
	public bool m_menuBottom;

	protected float __marginBottom = 0;
	protected float __marginTop = 0;

	/// <summary>
	/// Fits the page between the bottom menu (_bottom) and the top bar (_top).
	/// </summary>
	public void resizeContent(float _bottom, float _top)
	{
		__marginBottom = _bottom;
		__marginTop = _top;
	}

	/// <summary>
	/// Types a value into the field of that id under the page (a search field…).
	/// </summary>
	public virtual void setFormValue(string _id, string _value)
	{
		foreach (BSFormField _field in GetComponentsInChildren<BSFormField>(true))
		{
			if (_field.getId() == _id) _field.setValue(_value);
		}
	}
}
