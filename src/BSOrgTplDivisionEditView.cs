using UnityEngine;

/// <summary>
/// Form view of the division template edit screen; the fields come from the form controller.
/// </summary>
public class BSOrgTplDivisionEditView : BSAppScreenPageFormView {
}
