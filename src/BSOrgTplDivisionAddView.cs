using UnityEngine;

/// <summary>
/// Form view of the division template add screen; the fields come from the form controller.
/// </summary>
public class BSOrgTplDivisionAddView : BSAppScreenPageFormView {
}
