using System.Collections.Generic;

/// <summary>
/// The organization edit screen opened on its payment page (top-menu item shown when the
/// organization uses registration).
/// </summary>
public class BSOrgEditPaymentController : BSOrgEditController {

	public BSOrgEditPaymentController(BSApp _app, BSAppUI _uiCtrl) : base(_app, _uiCtrl) {}

	public override string getScreenCode() { return "page_org_edit_payment"; }

	protected override string getDefaultPage() { return "form_page_org_payment"; }
}
