/*
 * Adds nothing to BSAppScreenPageFormView; all form screen behavior comes from that base class.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class BSUserRosterEditView : BSAppScreenPageFormView {
    
}
