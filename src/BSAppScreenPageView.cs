using UnityEngine;

/// <summary>
/// Base view of the app's pages: which menu the page uses (in the top bar, or at the bottom when
/// m_menuBottom).
/// </summary>
public class BSAppScreenPageView : ISUIScreenView
{
	public BSMenuController.Menu m_menu;
	public bool m_menuBottom;

	/// <summary>
	/// Would fit the page between the bottom menu (_bottom) and the top bar (_top); the player
	/// lays nothing out, so there is nothing to fit.
	/// </summary>
	public void resizeContent(float _bottom, float _top)
	{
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
