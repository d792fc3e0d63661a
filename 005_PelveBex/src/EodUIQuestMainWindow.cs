/*
 * Shows the current main quest's title and the current step's description, with a progress count
 * for steps that have several conditions. It also owns the dialogue, accept and complete windows.
 * Making it visible hides the dialogue and accept windows and either plays the completion stamp,
 * when ReserveCompleteStamp is set, or hides it. SetEodUIQuestMainWindow fills the text, and a
 * click asks the quest manager to move to the next quest.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIQuestMainWindow : EodUIBase 
{
    // Fields
    public GameObject titleQuestWindow;

    public EodUIQuestDialogue questDialogue ;

    public EodUIQuestAcceptWindow questAcceptWindow;

    public EodUIQuestCompleteWindow questCompleteWindow;

    public UILabel labelTitleName;

    public UILabel labelDescription;
    
    public UISprite spriteStamp;
    
    #region Custom Properties
    /// <summary>
    /// Read each time the window becomes visible to decide whether the stamp is played.
    /// </summary>
    public bool ReserveCompleteStamp { get; set; }
    #endregion

    // Properties
    QuestData.Unit QuestUnitData
    {
        get
        {
            return EodQuestManager.Get.QuestUnitData;
        }
    }

    QuestTitleInfo MainQuestData
    {
        get
        {
            return EodQuestManager.Get.MainQuestData;
        }
    }

    #region Methods
    private void Awake()
    { 
    }
		
	private void Start() 
    { 
    }

    private void Update()
    {
        
    }

    // Public Methods
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);
        if (visible)
        {
            this.Initialize();
        }
    }

    // Private Methods
    private void Initialize()
    {
        this.questDialogue.gameObject.SetActive(false);
        this.questAcceptWindow.gameObject.SetActive(false);

        // ReserveCompleteStamp is only read here, so it stays set until other code clears it.
        if (ReserveCompleteStamp)
        {
            SetStamp();
        }
        else
        {
            this.spriteStamp.gameObject.SetActive(false);
        }
    }

    public void SetEodUIQuestMainWindow()
    {
        this.titleQuestWindow.SetActive(true);

        SetQuestTitleName();
        SetQuestDescription();
    }

    void SetQuestTitleName()
    {
        this.labelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.MainQuestData.textQuestTitleCode);
    }

    void SetQuestDescription()
    {
        // With no current step, the description label keeps its old text.
        if (EodQuestManager.Get.QuestUnitData == null)
        {
            return;
        }

        this.labelDescription.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(this.QuestUnitData.textQuestDescCode);

        // Steps needing fewer than two conditions show no counter. A step needing 3 with 1 done
        // gets "  (1/3)" appended.
        if (EodQuestManager.Get.QuestUnitData.conditionCount < 2)
        {
            return;
        }

        var conditionCounts = string.Format("  ({0}/{1})",
            EodQuestManager.Get.QuestConditionCount,
            EodQuestManager.Get.QuestUnitData.conditionCount);

        this.labelDescription.text = this.labelDescription.text + conditionCounts;
    }

    void SetStamp()
    {
        // A stamp that is already visible is not replayed.
        if (this.spriteStamp.gameObject.activeSelf == true)
        {
            return;
        }

        this.spriteStamp.gameObject.SetActive(true);

        var tweeners = spriteStamp.GetComponents<UITweener>();
        if (tweeners != null)
        {
            foreach(var tweener in tweeners)
            {
                // Each tweener is reset before playing, so the stamp animation always starts from
                // its first frame.
                tweener.ResetToBeginning();
                tweener.PlayForward();
            }
        }
    }
    #endregion

    #region 이벤트 핸들러
    public void OnClickMainQuest()
    {
        EodQuestManager.Get.MoveNextQuest();
    }
    #endregion
}
