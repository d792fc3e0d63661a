/*
 * Shows one quest title in the cheat quest list and reports a click back to its EodUICheatQuest
 * panel.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Result;

public sealed class EodUICheatQuestSlot : MonoBehaviour
{
    public UILabel labelItemName;
    public QuestTitleInfo mainQuestData;

    EodUICheatQuest parent;

    #region MONO BEHAVIOUR METHODS

    void Awake()
    {
    }

    void Start()
    {
    }
    void Initialize()
    {
    }

    #endregion


    #region USER METHODS

    public void SetEodUICheatQuestSlot (EodUICheatQuest parent, QuestTitleInfo mainQuestData)
    {
        this.parent = parent;
        this.mainQuestData = mainQuestData;
        // With null data the label keeps its previous text and clicks do nothing.
        if (mainQuestData != null)
            SetQuestName();
    }

    void SetQuestName ()
    {
        // Formats the act and stage, then the title. For example, act 2 and stage 3 show "2-3 "
        // followed by the localized title.
        labelItemName.text = string.Format ("{0}-{1} {2}", mainQuestData.actNumber, mainQuestData.stageNumber, 
                            EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(mainQuestData.textQuestTitleCode));
    }

    public void OnClickQuestSelect ()
    {
        if (mainQuestData != null)
            parent.SetSelectQuest(mainQuestData);
    }

    #endregion
}
