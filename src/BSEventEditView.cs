using UnityEngine;

/// <summary>
/// Form view of the event (or tour) edit screen; the fields come from the form controller.
/// </summary>
public class BSEventEditView : BSAppScreenPageFormView {
}
