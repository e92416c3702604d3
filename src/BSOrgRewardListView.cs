using UnityEngine;

/// <summary>
/// List of an organization's rewards; the item buttons forward to the controller and
/// are enabled together by activateMenu.
/// </summary>
public class BSOrgRewardListView : BSAppScreenPageListView {
	public BSTextButton m_btnEdit;
	public BSTextButton m_btnCopy;
	public BSTextButton m_btnDelete;

	protected BSOrgRewardListController getCtrl() {
		return(__ctrl as BSOrgRewardListController);
	}

	public void activateMenu(bool _activate) {
		if(m_btnEdit != null) m_btnEdit.setEnabled(_activate);
		if(m_btnCopy != null) m_btnCopy.setEnabled(_activate);
		if(m_btnDelete != null) m_btnDelete.setEnabled(_activate);
	}

	public void onBtnEdit() {
		getCtrl().onBtnEdit();
	}

	public void onBtnCopy() {
		getCtrl().onBtnCopy();
	}

	public void onBtnDelete() {
		getCtrl().onBtnDelete();
	}
}
