using UnityEngine;

/// <summary>
/// Form view of the heat-draw template add screen; the fields come from the form controller.
/// </summary>
public class BSOrgTplHeatDrawAddView : BSAppScreenPageFormView {
}
