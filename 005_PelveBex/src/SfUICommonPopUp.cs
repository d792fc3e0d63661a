/*
 * Lets callers attach click handlers to a popup's OK, Yes and No buttons; a button left unassigned
 * is skipped.
 */
using UnityEngine;

public class SfUICommonPopup : MonoBehaviour
{

    [SerializeField]
    private UIButton btnOK;
    [SerializeField]
    private UIButton btnYes;
    [SerializeField]
    private UIButton btnNo;

    public void SetOkButton(EventDelegate.Callback action)
    {
        if (btnOK != null)
        {
            // EventDelegate.Set replaces any handlers already on the list, so repeated calls keep
            // only the latest action.
            EventDelegate.Set(btnOK.onClick, action);
        }
    }

    public void SetYesButton(EventDelegate.Callback action)
    {
        if (btnYes != null)
        {
            EventDelegate.Set(btnYes.onClick, action);
        }
    }

    public void SetNoButton(EventDelegate.Callback action)
    {
        if (btnNo != null)
        {
            EventDelegate.Set(btnNo.onClick, action);
        }
    }
}
