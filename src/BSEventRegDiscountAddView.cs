/*
 * Form view for the discount screen; it adds nothing to its base.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class BSEventRegDiscountAddView : BSAppScreenPageFormView
{
}
