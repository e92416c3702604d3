using UnityEngine;

/// <summary>
/// Form view of the reward edit screen; the fields come from the form controller.
/// </summary>
public class BSOrgRewardEditView : BSAppScreenPageFormView {
}
