/*
 * Opens the time scale controller on click, creating it only while
 * EodUICheatTimeScaleController.isCreate is false.
 */
using UnityEngine;

public sealed class EodUICheatTimeScale : MonoBehaviour
{
    public void OnClickCreateController()
    {
        // Clicks made with more than one finger are ignored.
        if (Input.touchCount > 1)
            return;

        if (EodUICheatTimeScaleController.isCreate == false)
        {
            GameObject obj = EodResourceManager.Get.GetResData("GameData/UI/Cheat/EodUICheatTimeScaleController", eResFileType.Prefab, false) as GameObject;
            if (obj != null)
            {
                GameObject createUI = NGUITools.AddChild(EodUIManager.Get.mainUIs, obj);
            }
        }
    }
}
