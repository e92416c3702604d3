/*
 * Lists organization divisions with the division item prefab and shows an edit/delete menu with a
 * name input. Button presses go to BSOrgAgeClassListController, and edit also passes on the typed
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrgAgeClassListView : BSAppScreenPageListView {
	// Exposed reference
	public BSTextButton m_btnEdit = null;
	public BSTextButton m_btnDelete = null;
	public ISInputText m_inputName = null;

	//------------------------------------------------------//
	// GENERIC METHODS										//
	//------------------------------------------------------//
	protected override string getPrefabName() { return "list_item_organization_division"; }

	//------------------------------------------------------//
	// GETTERS & SETTERS									//
	//------------------------------------------------------//
	protected BSOrgAgeClassListController getCtrl() { return __ctrl as BSOrgAgeClassListController; }

	/// <summary>
	/// Passing false hides the input and disables both buttons, yet the name is still written,
	/// empty by default.
	/// </summary>
	public void activateMenu(bool _activate, string _name = "") {
		m_inputName.gameObject.SetActive(_activate);
		m_btnEdit.setEnabled(_activate);
		m_btnDelete.setEnabled(_activate);
		m_inputName.setValue(_name, false);
	}

	//------------------------------------------------------//
	// EVENTS												//
	//------------------------------------------------------//
	public void onBtnEdit() {
		// Sends whatever the name input holds now, which activateMenu filled beforehand.
		getCtrl().onBtnEdit(m_inputName.getValue());
	}

	public void onBtnDelete() {
		getCtrl().onBtnDelete();
	}
}
