/*
 * Form view for adding a division, with only base form behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSDivisionAddView : BSAppScreenPageFormView
{

}
