/*
 * Builds the Android popup event manager by passing the current Unity activity and a wrapped
 * listener to a Java class, keeping the created Java object in one field.
 */
using UnityEngine;

namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager {
    internal class LiveOpsPopupEventManagerPlugin
    {
        AndroidJavaObject popupEventMgrAndroidObject;

        // Constructor
        public LiveOpsPopupEventManagerPlugin(IgawLiveOpsPopupUnityEventListener listener)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity =
                playerClass.GetStatic<AndroidJavaObject>("currentActivity");

            // The Java constructor below receives this wrapper, not the raw C# listener.
            AJPLiveOpsPopupUnityEventListener unityListener =
                new AJPLiveOpsPopupUnityEventListener(listener);

            popupEventMgrAndroidObject = new AndroidJavaObject("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager", currentActivity, unityListener);
        }

    }
}
