/*
 * Drives one stage icon on the quest atlas. It compares the act and stage numbers of the stage it
 * stands for with the player's current quest, then shows or hides the lock, complete and
 * current-progress markers. The current quest is the manager's main quest. Before that is set, it
 * is the title table entry for the protocol data's group id. SetEodUIQuestAtlasActIcon must run
 * first, because it stores both the stage and the parent window. OnToggleActIcon later reports the
 * selection to that parent.
 */
using PelveBex.EvilOfDarkness.GameDatascript;
using System.Linq;
using UnityEngine;

public sealed class EodUIQuestAtlasActIcon : MonoBehaviour
{
    [SerializeField]
    public UILabel labelQuestNumber;
    [SerializeField]
    public UISprite spriteLockIcon;
    [SerializeField]
    public UISprite spriteSelectedIcon;
    [SerializeField]
    public UISprite spriteCompleteIcon;
    [SerializeField]
    public UISprite spriteCurrentProgressIcon;

    [SerializeField]
    public UIToggle toggle;

    /// <summary>
    /// The stage this icon represents; every marker check compares it against CurrentQuestData.
    /// </summary>
    private QuestTitleInfo mainQuestData;
    private EodUIQuestAtlasWindow parent;

    // CurrentQuest Getter, falls back to the protocol data while the main quest data is not set yet
    private QuestTitleInfo CurrentQuestData
    {
        get
        {
            if (EodQuestManager.Get.MainQuestData == null)
            {
                // With neither a main quest nor protocol data the getter yields null, and setup
                // then stops before any marker is touched.
                if (ReferenceEquals(EodQuestManager.Get.questProtocolData, null))
                {
                    return null;
                }
                return EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataByGroupID(EodQuestManager.Get.questProtocolData.groupId);
            }

            return EodQuestManager.Get.MainQuestData;
        }
    }

    private void Awake()
    {
    }

    private void Start()
    {
    }

    public void SetEodUIQuestAtlasActIcon(EodUIQuestAtlasWindow parent, QuestTitleInfo mainQuestData)
    {
        this.mainQuestData = mainQuestData;
        this.parent = parent;

        // Both fields are stored before this check, so a toggle on a skipped icon still reports to
        // the parent.
        if (mainQuestData == null || this.CurrentQuestData == null)
        {
            return;
        }

        this.SetQuestNumber();
        this.SetLockIcon();
        this.SetCompleteIcon();
        this.SetCurrentProgressIcon();
    }

    public bool GetCurrentProgressQuestIcon()
    {
        // This compares references, so it is true only when both sides are the same table object,
        // not merely a quest with equal act and stage numbers.
        if (ReferenceEquals(this.mainQuestData, this.CurrentQuestData))
        {
            return true;
        }

        return false;
    }

    private void SetQuestNumber()
    {
        labelQuestNumber.text = mainQuestData.stageNumber.ToString();
    }

    // get Act icon lock state
    private void SetLockIcon()
    {
        // Default state
        spriteLockIcon.gameObject.SetActive(false);

        // Act lock check
        if (this.mainQuestData.actNumber > this.CurrentQuestData.actNumber)
        {
            // Example: the icon for act 3, while the current quest is in act 2, is locked whatever
            // its stage number.
            spriteLockIcon.gameObject.SetActive(true);
            return;
        }
        
        // If same then check quest lock
        if (this.mainQuestData.actNumber == this.CurrentQuestData.actNumber &&
            this.mainQuestData.stageNumber > this.CurrentQuestData.stageNumber)
        {
            // Example: with the current quest at act 2 stage 3, act 2 stage 5 is locked, while
            // stage 3 itself is not.
            spriteLockIcon.gameObject.SetActive(true);
        }
    }

    private void SetCompleteIcon()
    {
        // Default state
        spriteCompleteIcon.gameObject.SetActive(false);

        // Act complete check
        if (this.mainQuestData.actNumber < this.CurrentQuestData.actNumber)
        {
            spriteCompleteIcon.gameObject.SetActive(true);
            return;
        }

        // If same act then check stage
        if (this.mainQuestData.actNumber == this.CurrentQuestData.actNumber)
        {
            // LastOrDefault yields null on an empty table, which the reference check below guards
            // against.
            QuestTitleInfo lastQuestTitle = EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataList().LastOrDefault();

            // Clear small act
            if (this.mainQuestData.stageNumber < this.CurrentQuestData.stageNumber)
            {
                // Example: with the current quest at act 2 stage 4, stages 1 to 3 of act 2 are
                // complete. Stage 4 and later stages of act 2 are marked only when the current
                // quest is the table's last entry.
                spriteCompleteIcon.gameObject.SetActive(true);
            }
            // All clear
            else if (lastQuestTitle != null && ReferenceEquals(lastQuestTitle, this.CurrentQuestData) == true)
            {
                spriteCompleteIcon.gameObject.SetActive(true);
            }
        }

    }

    private void SetCurrentProgressIcon()
    {
        // Default state
        spriteCurrentProgressIcon.gameObject.SetActive(false);

        // This compares numbers, not references, so a different instance with equal act and stage
        // still gets the marker.
        if (this.mainQuestData.actNumber == this.CurrentQuestData.actNumber &&
            this.mainQuestData.stageNumber == this.CurrentQuestData.stageNumber)
        {
            spriteCurrentProgressIcon.gameObject.SetActive(true);
        }

        QuestTitleInfo lastQuestTitle = EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataList().LastOrDefault();

        // Once the current quest is the table's last entry, this hides the marker that may have
        // just been shown, so no icon carries it.
        if (lastQuestTitle != null && ReferenceEquals(lastQuestTitle, this.CurrentQuestData) == true)
        {
            spriteCurrentProgressIcon.gameObject.SetActive(false);
        }
    }

    public void OnToggleActIcon(UIToggle toggle)
    {
        // Only a toggle turning on reports a selection; turning off is ignored.
        if (toggle.value)
        {
            this.parent.SetSelectQuestInformation(this.mainQuestData);
        }
    }
}
