/*
 * Empty form view; all its behavior is inherited from BSAppScreenPageFormView.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSMembershipTypeAddView : BSAppScreenPageFormView {
}
