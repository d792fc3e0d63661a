/*
 * Runs the immediate-clear reward popup. The entry method stores the parent, sets OutStateStop and
 * records the clear state, stage code and stage type; the result panel reads the code and type
 * back. It then sets the title and starts a coroutine that adds one reward slot per Reward at
 * one-second intervals, followed by a result panel. That panel calls back OnProgressEvenEnd, which
 * refreshes the parent and clears OutStateStop, and ActiveCloseBtnObject. OnClickClose leaves the
 * state only when OutStateStop is false, so closing is ignored until the result animation has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using TableEnum = PelveBex.EvilOfDarkness.TableEnum;

public sealed class EodUIImmediatelyClearRewardPopup : EodUIBase
{
    #region UI Widget To Edit
    EodUIStageInformationPopup m_Parent;

    /// <summary>
    /// x1 and x5 set the title count and whether gold and experience are multiplied by five.
    /// </summary>
    public eImmediatelyClearState m_eImmediatelyClearState = eImmediatelyClearState.eCount_x1;
    public UITable m_UItable;
    public GameObject m_ClostBtnObject;

    public UILabel m_LabelTitle;
    #endregion

    #region public, private Method
    int m_RewardCount;
    int m_NowCount;

    /// <summary>
    /// Read by the result panel to look up stage rows.
    /// </summary>
    public int m_GeneralTypeCode = 0;

    public bool m_UpdateReposition = false;

    public bool m_StartCreateSlot = false;

    public TableEnum.eInGameMode m_eStageType;

    public List<EodUIImmediatelyClearRewardSlot> m_ImmediatelyClearRewardSlotList = new List<EodUIImmediatelyClearRewardSlot>();

    float m_NowTime = 1f;
    float m_NaxTime = 5f;
    #endregion

    #region Property
    #region SetActive
    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if (visible)
        {
        }
    }
    #endregion
    #endregion

    #region Unity Framework Methods
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    #endregion

    #region [EodUIImmediatelyClearRewardPopup Initiaize Method]

    public void Initialize()
    {
        InitializeText();
    }
    void InitializeText()
    {
        m_LabelTitle.text = string.Empty;
    }

    /// <summary>
    /// 즉시 획득 보상을 설정한다.
    /// </summary>
    public void SetEodUIImmediatelyClearRewardPopup(
        EodUIStageInformationPopup parent,
        Reward[] rewards,
        List<ItemInfo> bonusTickets,
        eImmediatelyClearState immediatelyState,
        int rewardGold,
        int rewardExperience,
        int rewardTotalGold,
        long rewardTotalExperience,
        int generalTypeCode,
        TableEnum.eInGameMode stageType,
        PreviousExperienceInfo previousExperienceInfo)
    {
        m_Parent = parent;


        //즉시완료 중에 시스템 꺼짐
        EodStateManager.Get.OutStateStop = true;


        m_eImmediatelyClearState = immediatelyState;

        m_GeneralTypeCode = generalTypeCode;
        m_eStageType = stageType;

        SetTitleDesc();

        StartCoroutine(CreateRewardSlots(rewards, bonusTickets, immediatelyState,
            rewardGold, rewardExperience, rewardTotalGold, rewardTotalExperience, previousExperienceInfo));
    }

    IEnumerator CreateRewardSlots(Reward[] rewards, List<ItemInfo> bonusTickets, eImmediatelyClearState immediatelyState,
        int rewardGold,
        int rewardExperience,
        int rewardTotalGold,
        long rewardTotalExperience,
        PreviousExperienceInfo previousExperienceInfo)
    {
        // Yielding the nested enumerator makes the result panel wait until every item slot has
        // been added.
        yield return CreateRewardItemSlot(rewards, bonusTickets, immediatelyState);
        // Under x5, gold 100 becomes 500 while the totals pass unchanged, so a total gold of 600
        // shows a bonus of 100.
        yield return CreateRewardResult(immediatelyState == eImmediatelyClearState.eCount_x5 ? rewardGold * 5 : rewardGold,
            immediatelyState == eImmediatelyClearState.eCount_x5 ? rewardExperience * 5 : rewardExperience,
            rewardTotalGold,
            rewardTotalExperience, previousExperienceInfo);
    }

    IEnumerator CreateRewardItemSlot(Reward[] rewards, List<ItemInfo> bonusTickets, eImmediatelyClearState immediatelyState)
    {
        // yield break ends only this nested step, so the result panel is still created when
        // rewards are null.
        if (rewards == null)
            yield break;

        int completeCount = 0;
        completeCount = immediatelyState == eImmediatelyClearState.eCount_x1 ? 1 : completeCount;
        completeCount = immediatelyState == eImmediatelyClearState.eCount_x5 ? 5 : completeCount;

        int increaseTicketAmount = 0;

        // bonusTickets must be non-null. The IncreaseTicket count marks the first slots as bonus:
        // with a count of 2 and five rewards, slots 1 and 2 are bonus and the rest are not.
        ItemInfo itemIncreaseTicket = bonusTickets.Find((ItemInfo target) => { return target.EquipType == eEquipType.IncreaseTicket; });
        if (itemIncreaseTicket != null)
        {
            increaseTicketAmount = itemIncreaseTicket.Count;
        }

        GameObject prefab = EodUIManager.Get.CreateSubUI("ImmediatelyClearRewardSlot");

        // Without the slot prefab no item slots are added, but the result panel is still
        // attempted.
        if (prefab == null)
            yield break;

        int inningCount = 1;
        foreach (Reward reward in rewards)
        {
            GameObject obj = NGUITools.AddChild(m_UItable.gameObject, prefab);
            // Each new slot starts with zero vertical scale.
            obj.transform.localScale = new Vector3(1f, 0f, 1f);
            EodUIImmediatelyClearRewardSlot slot = obj.GetComponent<EodUIImmediatelyClearRewardSlot>();

            bool isBonus = increaseTicketAmount-- > 0 ? true : false;

            // inningCount gives the slots a 1-based order.
            slot.SetEodUIImmediatelyClearRewardSlot(this, reward, isBonus,inningCount++);
            
            // Makes the table lay out its children again, including the slot just added.
            m_UItable.repositionNow = true;

            // One second between slots in scaled time.
            yield return new WaitForSeconds(1f);
        }
    }

    IEnumerator CreateRewardResult(int rewardGold, int rewardExperience,
        int rewardTotalGold,
        long rewardTotalExperience,
        PreviousExperienceInfo previousExperienceInfo)
    {
        GameObject prefab = EodUIManager.Get.CreateSubUI("ImmediatelyClearResult");

        if (prefab == null)
            yield break;

        GameObject Obj = NGUITools.AddChild(m_UItable.gameObject, prefab);

        EodUIImmediatelyClearResult slot = Obj.GetComponent<EodUIImmediatelyClearResult>();

        // If the result has no bar progress to play, OnProgressEvenEnd and the close button run
        // inside this call.
        slot.SetEodUIImmediatelyClearResult(this, rewardGold, rewardExperience, rewardTotalGold, rewardTotalExperience, previousExperienceInfo);

        slot.transform.localScale = new Vector3(1f, 0f, 1f);
        m_UItable.repositionNow = true;
    }

    public void ActiveCloseBtnObject(bool bCheck)
    {
        NGUITools.SetActive(m_ClostBtnObject, bCheck);
    }

    /// <summary>
    /// Both states format the same text with a count of 1 or 5; any other state leaves the title
    /// empty and the count at 0.
    /// </summary>
    public void SetTitleDesc()
    {
        m_RewardCount = 0;
        m_LabelTitle.text = string.Empty;

        switch (m_eImmediatelyClearState)
        {
            case eImmediatelyClearState.eCount_x1:
                {
                    m_RewardCount = 1;
                    //"즉시 획득 보상 x{0}"
                    m_LabelTitle.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21149), m_RewardCount);
                }
                break;
            case eImmediatelyClearState.eCount_x5:
                {
                    m_RewardCount = 5;
                    m_LabelTitle.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21149), m_RewardCount);
                }
                break;
        }
    }
    #endregion

    #region [EodUIImmediatelyClearRewardPopup Real Method]

    /// <summary>
    /// Called by the result panel once its bar animation ends; clearing OutStateStop here is what
    /// lets OnClickClose leave the state.
    /// </summary>
    public void OnProgressEvenEnd()
    {
        m_Parent.RefreshInformationPopup();

        EodDataManager.Get.UpdateWorthesTween();

        //즉시완료 중에 시스템 꺼짐 해제
        EodStateManager.Get.OutStateStop = false;
    }
    #endregion

    #region [EodUIImmediatelyClearRewardPopup Button Event]

    public void OnClickClose()
    {
        // A tap made with more than one finger is ignored.
        if (Input.touchCount > 1)
        {
            return;
        }

        if (!EodStateManager.Get.OutStateStop)
        {
            EodStateManager.Get.OutState();
        }
    }
    #endregion
}
