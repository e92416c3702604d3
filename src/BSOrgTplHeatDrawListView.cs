using UnityEngine;

/// <summary>
/// List of an organization's heat-draw templates; the item buttons forward to the controller and
/// are enabled together by activateMenu.
/// </summary>
public class BSOrgTplHeatDrawListView : BSAppScreenPageListView {
	public BSTextButton m_btnEdit;
	public BSTextButton m_btnEditDraw;
	public BSTextButton m_btnDelete;

	protected BSOrgTplHeatDrawListController getCtrl() {
		return(__ctrl as BSOrgTplHeatDrawListController);
	}

	public void activateMenu(bool _activate) {
		if(m_btnEdit != null) m_btnEdit.setEnabled(_activate);
		if(m_btnEditDraw != null) m_btnEditDraw.setEnabled(_activate);
		if(m_btnDelete != null) m_btnDelete.setEnabled(_activate);
	}

	public void onBtnEdit() {
		getCtrl().onBtnEdit();
	}

	public void onBtnEditDraw() {
		getCtrl().onBtnEditDraw();
	}

	public void onBtnDelete() {
		getCtrl().onBtnDelete();
	}
}
