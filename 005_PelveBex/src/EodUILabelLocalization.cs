/*
 * Sets the sibling UILabel to the current-language text for textCode on Awake, and on every enable
 * when whenActivated is set, so the text is fetched again each time the object is shown. Both
 * steps are skipped if the label or the text table is missing.
 */
using UnityEngine;

public class EodUILabelLocalization : MonoBehaviour
{
    public int textCode;
    public bool whenActivated;

    UILabel label;

    void Awake()
    {
        label = GetComponent<UILabel>();
        if (label == null)
            return;

        if (EodGameDatascriptManager.Get != null && EodGameDatascriptManager.Get.TextDataTable != null)
            label.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
    }

    void OnEnable()
    {
        if (!whenActivated)
            return;

        label = GetComponent<UILabel>();
        if (label == null)
            return;

        if (EodGameDatascriptManager.Get != null && EodGameDatascriptManager.Get.TextDataTable != null)
            label.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(textCode);
    }
}
