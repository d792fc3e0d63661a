/*
 * Fills one rank-reward entry, made of a title label and a table of reward item slots.
 * SetOccupationRankReward resets the entry, stores the slot index, and sets a default title from
 * that index. When rank data is given, SetRankTitle then replaces that title with the rank title.
 * SetOccupationRankRewardItem adds one slot per equipment item and then one per worth item.
 * Initialize resets the title and indices but leaves existing reward slots in place.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Protocol.Common.Data;

public sealed class EodUIOccupationRankReward : MonoBehaviour
{
    public UITable m_RankRewardUITable;

    public UILabel m_labelRakTitle;

    public List<EodUIOccupationRewardSlot> m_listOccupationRewardSlot = new List<EodUIOccupationRewardSlot>();

    /// <summary>
    /// All three fields use -1 to mean not set; Initialize restores them.
    /// </summary>
    public int m_slotIndex = -1;  // item 세팅 인덱스
    public int m_RankType = -1;   // 랭크 종류 ( 포인트, 경험치, 골드 num )
    public int m_RankingNum = -1;  // 순위 num

    #region [Unity Function]

    void Awake()
    {
            
    }

    void Start()
    {

    }

    void Update()
    {

    }
    #endregion

    #region [Initialize]

    public void Initialize()
    {
        InitializeText();

        m_slotIndex = -1;
        m_RankType = -1;
        m_RankingNum = -1;
    }

    private void InitializeText()
    {
        m_labelRakTitle.text = string.Empty;
    }
    #endregion

    #region [Create Process]

    /// <summary>
    /// Slot indices 0 to 2 pick texts 21362 to 21364. Any other index leaves the label as it was
    /// (empty after Initialize), but color 1 is applied either way.
    /// </summary>
    public void InitRakTitle()
    {
        if(m_slotIndex == 0)
        {
            m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21362); /*보상 1*/
        }
        else if (m_slotIndex == 1)
        {
            m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21363); /*보상 2*/
        }
        else if (m_slotIndex == 2)
        {
            m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21364); /*보상 3*/
        }

        m_labelRakTitle.color = EodDataManager.Get.GetLabelTextColor(1);
    }

    /// <summary>
    /// With null rank data the entry keeps only the index-based title, and the rank fields stay -1.
    /// </summary>
    public void SetOccupationRankReward(int nSlot, PartyPlayRank pPlayRank)
    {
        Initialize();

        m_slotIndex = nSlot;

        InitRakTitle();

        if (pPlayRank != null)
        {
            m_RankType = pPlayRank.rankType;
            m_RankingNum = pPlayRank.ranking;

            SetRankTitle();
        }
        else
        {
            return;
        }
    }

    public void SetOccupationRankRewardItem(PartyPlayRankReward pReward)
    {
        if (pReward != null)
        {
            CreateOccupationRewardSlot(pReward);
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Rank types 1 to 3 insert m_RankingNum into the {0} of texts 21359 to 21361 and use color 2.
    /// For example, type 2 with ranking 4 gives text 21360 with 4 in place of {0}. Any other type,
    /// including the unset -1, falls back to the participation titles chosen by slot index, with
    /// color 1.
    /// </summary>
    public void SetRankTitle()
    {
        m_labelRakTitle.text = string.Empty;

        string strTile = string.Empty;

        switch (m_RankType)
        {
            case 1:  //포인트
                strTile = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21359), m_RankingNum); /*{0}등(포인트)*/
                m_labelRakTitle.text = strTile;
                m_labelRakTitle.color = EodDataManager.Get.GetLabelTextColor(2);
                break;

            case 2: //경험치
                strTile = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21360), m_RankingNum);  /*{0}등(경험치)*/
                m_labelRakTitle.text = strTile;
                m_labelRakTitle.color = EodDataManager.Get.GetLabelTextColor(2);
                break;

            case 3: //골드
                strTile = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21361), m_RankingNum);  /*{0}등(골드)*/
                m_labelRakTitle.text = strTile;
                m_labelRakTitle.color = EodDataManager.Get.GetLabelTextColor(2);
                break;

            default:
                // 참가상
                {
                    if (m_slotIndex == 0)
                    {
                        m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21162); /*참가상 1*/
                    }
                    else if (m_slotIndex == 1)
                    {
                        m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21163); /*참가상 2*/
                    }
                    else if (m_slotIndex == 2)
                    {
                        m_labelRakTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21164); /*참가상 3*/
                    }

                    m_labelRakTitle.color = EodDataManager.Get.GetLabelTextColor(1);

                    break;
                }
        }
    }

    /// <summary>
    /// Every reward creates a copy of the same slot template. All equipment items are added before
    /// all worth items, so equipment appears first in the table. A null list is skipped, and the
    /// final repositionNow still lays out the table when both lists are empty.
    /// </summary>
    public void CreateOccupationRewardSlot(PartyPlayRankReward pReward)
    {
        if (pReward != null)
        {
            GameObject ItemObj = EodUIManager.Get.CreateSubUI("OccupationRewardSlot");
            if (ItemObj == null)
            {
                return;
            }

            int nCnt = 0;
            if (pReward.rewardEquipments != null)
            {
                foreach (EquipmentItem equipItem in pReward.rewardEquipments)
                {
                    // Each new slot's transform is reset after it is attached, so the table alone
                    // controls where it sits.
                    GameObject minObj = NGUITools.AddChild(m_RankRewardUITable.gameObject, ItemObj);
                    EodUIOccupationRewardSlot equipRewardItemSlot = minObj.GetComponent<EodUIOccupationRewardSlot>();
                    equipRewardItemSlot.SetOccupationEquipItemRewardSlot(equipItem);

                    equipRewardItemSlot.transform.localPosition = Vector3.zero;
                    equipRewardItemSlot.transform.localRotation = Quaternion.identity;
                    equipRewardItemSlot.transform.localScale = Vector3.one;

                    m_listOccupationRewardSlot.Add(equipRewardItemSlot);
                    m_RankRewardUITable.repositionNow = true;

                    nCnt++;
                }
            }

            nCnt = 0;

            if (pReward.rewardWorthes != null)
            {
                foreach (Worth worthItem in pReward.rewardWorthes)
                {
                    GameObject minObj = NGUITools.AddChild(m_RankRewardUITable.gameObject, ItemObj);
                    EodUIOccupationRewardSlot worthRewardItemSlot = minObj.GetComponent<EodUIOccupationRewardSlot>();
                    worthRewardItemSlot.SetOccupationWorthItemRewardSlot(worthItem);

                    worthRewardItemSlot.transform.localPosition = Vector3.zero;
                    worthRewardItemSlot.transform.localRotation = Quaternion.identity;
                    worthRewardItemSlot.transform.localScale = Vector3.one;

                    m_listOccupationRewardSlot.Add(worthRewardItemSlot);
                    m_RankRewardUITable.repositionNow = true;

                    nCnt++;
                }
            }

            m_RankRewardUITable.repositionNow = true;
        }
        else
        {
            return;
        }
    }
    #endregion

    #region [Click Process]

    //-------------------------------------------------------------------------------------------------------
    // 닫기
    public void OnClickClose()
    {
        // 터치 2개 이상 방지
        if (Input.touchCount > 1)
        {
            return;
        }
    }
    #endregion
}
