/*
 * Payment-page form view that reuses BSOrgEditView without any changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrgEditPaymentView : BSOrgEditView {}
