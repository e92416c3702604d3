/*
 * Declares no members; all form behavior comes from BSAppScreenPageFormView.
 */
using UnityEngine;

public class BSEventActionAddView : BSAppScreenPageFormView
{

}
