using UnityEngine;

/// <summary>
/// View of one screen: a scene object, named by its screen code, inactive until shown.
/// </summary>
public class ISUIScreenView : MonoBehaviour
{
	protected ISUIScreenController __ctrl;

	/// <summary>
	/// Binds the controller and lets the view set itself up.
	/// </summary>
	public void init(ISUIScreenController _ctrl)
	{
		__ctrl = _ctrl;
		initView();
	}

	protected virtual void initView()
	{
	}

	public virtual void showScreen()
	{
		gameObject.SetActive(true);
	}

	public virtual void hideScreen(bool _cleanUp = false)
	{
		gameObject.SetActive(false);
	}

	public bool isOpen()
	{
		return gameObject.activeSelf;
	}
}
