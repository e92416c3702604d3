/*
 * Inherits all of its form behaviour from BSAppScreenPageFormView and adds no members.
 */
using UnityEngine;

public class BSMemberEditUserView : BSAppScreenPageFormView
{
}
