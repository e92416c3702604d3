using UnityEngine;

/// <summary>
/// Page view with a vertical content layout that rows ("div_*" and list-item prefabs) are added to.
/// </summary>
public class BSAppScreenPageContentView : BSAppScreenPageView
{
	public RectTransform m_mainContent;

	/// <summary>
	/// The rows' layout; made on a child object when the scene gives none.
	/// </summary>
	public ISUIVerticalLayout m_layout;

	protected ISUIVerticalLayout getLayout()
	{
		if (m_layout == null)
		{
			GameObject go = new GameObject("m_layout");
			go.transform.SetParent(transform, false);
			m_layout = go.AddComponent<ISUIVerticalLayout>();
		}
		return m_layout;
	}

	/// <summary>
	/// Adds a block built from the prefab _prefab showing _model; the row is returned (null when the
	/// prefab holds no list item).
	/// </summary>
	protected BSListItem addDivItem(object _model, string _prefab, ISUIVerticalLayout _layout = null, bool _visible = true, bool _b5 = true)
	{
		ISUIVerticalLayout layout = (_layout != null) ? _layout : getLayout();
		GameObject go = createRow<BSListItem>(_prefab, ISUIController.PrefabType.Div, layout);
		layout.addItem(go, _visible, ISUIListItem.Type.item);
		BSListItem script = go.GetComponent<BSListItem>();
		if (script != null)
		{
			script.setItem(_model);
		}
		return script;
	}

	/// <summary>
	/// A copy of the prefab under the layout; a bare object with a TItem row when the scene has no
	/// such prefab.
	/// </summary>
	protected GameObject createRow<TItem>(string _prefab, ISUIController.PrefabType _type, ISUIVerticalLayout _layout) where TItem : BSListItem
	{
		GameObject go = null;
		if (ISUIController.Instance != null)
		{
			go = ISUIController.Instance.createGameObject(_prefab, _type, _layout.gameObject);
		}
		if (go == null)
		{
			Debug.LogWarning("[UI] Missing prefab " + _prefab);
			go = new GameObject(_prefab);
			go.AddComponent<TItem>();
			go.transform.SetParent(_layout.transform, false);
		}
		return go;
	}
}
