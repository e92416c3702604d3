/*
 * Division edit view, reusing the add-division view unchanged.
 */
using UnityEngine;

public class BSDivisionEditView : BSDivisionAddView
{
}
