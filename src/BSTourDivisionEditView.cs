/*
 * Subclass of BSDivisionAddView that adds nothing to it.
 */
using UnityEngine;
using ISToolkit;

public class BSTourDivisionEditView : BSDivisionAddView
{
	public BSTourDivisionEditView() : base()
	{
	}
}
