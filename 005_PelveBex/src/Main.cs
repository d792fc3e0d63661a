/*
 * UI button handlers that report lobby and shop popup openings to the analytics manager and call
 * executeHome on the shared GLink instance.
 */
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


using PelveBex.EvilOfDarkness;



public class Main : MonoBehaviour {

	public void OnLobbyPopup()
	{
		AnalyticsManager.Instance.OpenLobbyPopupWindow ();
	}
    public void OnShopPopup()
    {
        AnalyticsManager.Instance.OpenShopPopupWindow();
    }

    public void OnNaver()
    {
        GLink.sharedInstance().executeHome();
    }
}
