using UnityEngine;

/// <summary>
/// Form view of the heat-draw template edit screen; the fields come from the form controller.
/// </summary>
public class BSOrgTplHeatDrawEditView : BSAppScreenPageFormView {
}
