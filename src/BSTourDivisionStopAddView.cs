using UnityEngine;

/// <summary>
/// Form view of the tour division stop add screen; the fields come from the form controller.
/// </summary>
public class BSTourDivisionStopAddView : BSAppScreenPageFormView {
}
