/*
 * Reward add form view, with all behavior inherited from BSAppScreenPageFormView.
 */
using UnityEngine;
using UnityEngine.UI;

public class BSOrgRewardAddView : BSAppScreenPageFormView {
}
