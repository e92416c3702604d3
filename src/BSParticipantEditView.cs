using UnityEngine;

/// <summary>
/// Form view of the participant edit screen; the fields come from the form controller.
/// </summary>
public class BSParticipantEditView : BSAppScreenPageFormView {
}
