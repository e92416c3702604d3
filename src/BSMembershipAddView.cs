/*
 * Declares no members, so its form behaviour comes from BSAppScreenPageFormView.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSMembershipAddView : BSAppScreenPageFormView
{
}
