/*
 * Organization edit form view; all behavior inherited from BSAppScreenPageFormView.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrgEditView : BSAppScreenPageFormView {
}
