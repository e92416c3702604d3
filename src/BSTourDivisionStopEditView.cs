using UnityEngine;

/// <summary>
/// Form view of the tour division stop edit screen; the fields come from the form controller.
/// </summary>
public class BSTourDivisionStopEditView : BSAppScreenPageFormView {
}
