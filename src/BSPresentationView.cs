/*
 * Passes the page's next action to its controller, cast to BSPresentationController.
 */
using UnityEngine;


public class BSPresentationView : BSAppScreenPageView {
    protected BSPresentationController getCtrl()
    {
        return __ctrl as BSPresentationController;
    }

    public void onNext()
    {
        getCtrl().onNext();
    }
}
