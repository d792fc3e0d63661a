/*
 * Displays the act star-accumulation reward: the star total against the next tier's requirement,
 * the reward item, and whether it can be claimed. SetStarAccumulationReward resets everything
 * through Initialize and reads the act and the claimed-tier count from the normal act record. It
 * then loads that act's reward row and, if one exists, runs SetActClearGradeRewardInfo to fill
 * labels, slider, buttons and icon. Claiming sends a RewardActClearGrade request for the next
 * tier, and the success callback stores the new claimed tier and redraws the same way.
 */
using System;
using UnityEngine;
using Protocol = PelveBex.EvilOfDarkness.Protocol;
using Define = PelveBex.EvilOfDarkness.Define;
using Data = PelveBex.EvilOfDarkness.Data;
using GameDataScript = PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIStarAccumulationReward : MonoBehaviour
{
    #region Field
    public GameObject m_selectReward;
    public GameObject m_blockReward;
    public UILabel m_labelMainTitle;
    public UILabel m_labelNowStartCount;
    public UILabel m_labelNeedStarCount;
    public UILabel m_labelRewardItemCount;
    public UISlider m_sliderStarCount;
    public UITexture m_ItemIcon;
    /// <summary>
    /// Serves as the slider's full-scale star count, and Initialize puts it back to 60, overriding
    /// any inspector value on each setup.
    /// </summary>
    public int m_maxItemCount = 60;

    public GameDataScript.Item m_itemData;
    public GameDataScript.ActClearGradeReward m_actClearGradeRewardData;
    public int m_generalTypeCode = 0;
    public int m_nowAct = 0;
    /// <summary>
    /// Number of reward tiers already claimed for the act. It picks which tier SetNeedStarCount
    /// shows, and a value of 4 or more means nothing is left to claim.
    /// </summary>
    public int m_rewardedClearGrade = 0;
    public int m_totalStarCount = 0;
    public int m_needStarCount = 0;
    public int m_rewardItemCount = 0;

    /// <summary>
    /// Kept from SendNetworkMatchStageArenaAsyncEvent so the handler whose callbacks point back at
    /// this component stays referenced.
    /// </summary>
    RewardActClearGradeEvent rewardActClearGradeEvent;
    #endregion

    #region UnityMethod
    void Awake () 
    {

    }

    void Start () 
    {

    }

    void Update () 
    {

    }
    #endregion

    #region Method
    public void ActiveSelectReward(bool bCheck)
    {
        NGUITools.SetActive(m_selectReward, bCheck);
    }

    public void ActiveBlockReward(bool bCheck)
    {
        NGUITools.SetActive(m_blockReward, bCheck);
    }

    public void Initialize()
    {
        InitializeText();

        ActiveSelectReward(false);
        ActiveBlockReward(false);

        // Clearing the tier, stars and item code here means a missing act record or table row
        // leaves a blank, zeroed display rather than the previous act's values.
        m_sliderStarCount.value = 0;
        m_generalTypeCode = 0;
        m_nowAct = 0;
        m_rewardedClearGrade = 0;
        m_totalStarCount = 0;
        m_needStarCount = 0;
        m_rewardItemCount = 0;
        m_maxItemCount = 60;
    }
    
    /// <summary>
    /// 해당 UI의 텍스트들을 초기화 합니다.
    /// </summary>
    private void InitializeText()
    {
        m_labelMainTitle.text         = string.Empty;
        m_labelNowStartCount.text     = string.Empty;
        m_labelNeedStarCount.text     = string.Empty;
        m_labelRewardItemCount.text   = string.Empty;
    }

    public void SetStarAccumulationReward(int nTotalStarCount, Protocol.Common.Data.StageNormalActRecord actRecordNormal, Protocol.Common.Data.StageEliteActRecord actRecordElite)
    {
        Initialize();

        m_totalStarCount = nTotalStarCount;

        // The elite record is never read. With no normal record, m_nowAct stays 0 and act number 0
        // is looked up.
        if(actRecordNormal != null)
        {
            m_nowAct = actRecordNormal.actNumber;
            m_rewardedClearGrade = actRecordNormal.rewardedClearGrade;
        }

        m_actClearGradeRewardData = EodGameDatascriptManager.Get.ActClearGradeRewardTable.GetDataByActNumber(m_nowAct);

        // The labels and slider are only filled when the act has a reward row, so otherwise the
        // cleared texts from Initialize remain.
        if(m_actClearGradeRewardData != null)
            SetActClearGradeRewardInfo();
    }

    public void SetActClearGradeRewardInfo()
    {
        // SetNeedStarCount must run before the star count, receipt, slider and image steps,
        // because it sets m_needStarCount, m_generalTypeCode and m_rewardItemCount, which they
        // read.
        SetMainTitle();
        SetNeedStarCount();
        SetNowStarCount();
        SetRewardItemCount();
        SetRewardItemReceipt();
        SetStarRewardCountSlider();
        SetItemImage();
    }

    /// <summary>
    /// 별 누적 보상 갯수 슬라이더 바를 설정합니다.
    /// </summary>
    public void SetStarRewardCountSlider()
    {
        // The fraction is against m_maxItemCount, not the tier's requirement. For example, 25
        // stars fill 25 / 60.0 ≈ 0.417 of the bar, and totals above 60 give a value over 1.
        m_sliderStarCount.value = m_totalStarCount / (float)m_maxItemCount;
    }

    /// <summary>
    /// 별 누적 보상 메인 타이틀을 세팅합니다.
    /// </summary>
    public void SetMainTitle()
    {
        m_labelMainTitle.text = string.Empty;
        // Text key 21393 is used as a format string with the act number as {0}.
        m_labelMainTitle.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21393), m_nowAct);
    }

    /// <summary>
    /// 해당 클리어 등급 탭에서 필요한 별 갯수를 셋팅합니다.
    /// </summary>
    public void SetNeedStarCount()
    {
        m_labelNeedStarCount.text = string.Empty;

        // The claimed-tier count selects the next tier's columns: 0 claimed shows tier 1 and 3
        // claimed shows tier 4. Case 4 reuses the tier-4 columns, and any other value leaves the
        // zeroes set by Initialize.
        switch(m_rewardedClearGrade)
        {
            case 0 :
            {
                m_needStarCount = m_actClearGradeRewardData.needStarCount1;
                m_generalTypeCode = m_actClearGradeRewardData.generalTypeCode1;
                m_rewardItemCount = m_actClearGradeRewardData.itemCount1;
            }
            break;
            case 1 :
            {
                m_needStarCount = m_actClearGradeRewardData.needStarCount2;
                m_generalTypeCode = m_actClearGradeRewardData.generalTypeCode2;
                m_rewardItemCount = m_actClearGradeRewardData.itemCount2;
            }
            break;
            case 2 :
            {
                m_needStarCount = m_actClearGradeRewardData.needStarCount3;
                m_generalTypeCode = m_actClearGradeRewardData.generalTypeCode3;
                m_rewardItemCount = m_actClearGradeRewardData.itemCount3;
            }
            break;
            case 3 :
            {
                m_needStarCount = m_actClearGradeRewardData.needStarCount4;
                m_generalTypeCode = m_actClearGradeRewardData.generalTypeCode4;
                m_rewardItemCount = m_actClearGradeRewardData.itemCount4;
            }
            break;
            case 4 :
            {
                m_needStarCount = m_actClearGradeRewardData.needStarCount4;
                m_generalTypeCode = m_actClearGradeRewardData.generalTypeCode4;
                m_rewardItemCount = m_actClearGradeRewardData.itemCount4;
            }
            break;
        }

        // With 1 tier claimed and needStarCount2 = 30, this reads "/ 30".
        m_labelNeedStarCount.text = string.Format("/ {0}", m_needStarCount);
    }

    /// <summary>
    /// 현재 획득한 별 갯수(ColorUI Setting)
    /// </summary>
    public void SetNowStarCount()
    {
        m_labelNowStartCount.text = string.Empty;

        m_labelNowStartCount.text = m_totalStarCount.ToString();

        // The count turns green once it reaches the requirement. For example, 30 of 30 is green
        // and 29 of 30 is white.
        if(m_totalStarCount >= m_needStarCount)
        {
            m_labelNowStartCount.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.Green);
        }
        else
        {
            m_labelNowStartCount.color = EodDataManager.Get.GetLabelTextColor((int)eTextColor.White);
        }
    }

    /// <summary>
    /// 보상으로 획득되는 아이템 갯수를 세팅합니다.
    /// </summary>
    public void SetRewardItemCount()
    {
        m_labelRewardItemCount.text = string.Empty;

        m_labelRewardItemCount.text = m_rewardItemCount.ToString();
    }

    /// <summary>
    /// 보상 아이템을 받을 수 있는지, 받았는지에 대한 VisibleUi 세팅
    /// </summary>
    public void SetRewardItemReceipt()
    {
        ActiveBlockReward(false);
        ActiveSelectReward(false);

        // Select is shown only when a tier remains and the total reaches its requirement. A short
        // total, or 4 claimed tiers, shows block instead.
        if(m_rewardedClearGrade < 4)
        {
            if(m_totalStarCount >= m_needStarCount)
            {
                ActiveBlockReward(false);
                ActiveSelectReward(true);
            }
            else
            {
                ActiveBlockReward(true);
                ActiveSelectReward(false);
            }
        }
        else
        {
            ActiveBlockReward(true);
            ActiveSelectReward(false);
        }
    }

    /// <summary>
    /// ItemImage 세팅
    /// </summary>
    private void SetItemImage()
    {
        // The icon comes from the tier's item code set in SetNeedStarCount. When the item or image
        // row is missing, the icon keeps whatever it showed before.
        m_itemData = EodGameDatascriptManager.Get.ItemTable.GetData(m_generalTypeCode);
        if(m_itemData != null)
        {
            GameDataScript.Image imageData =  EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
            if(imageData != null)
            {
                // The image row's path and file name are joined with no separator, and
                // SetItemImage adds the "GameData/" prefix.
                SetItemImage(imageData.filePath+imageData.fileName);
            }
        }

    }

    /// <summary>
    /// Texture로 Item Setting
    /// </summary>
    /// <param name="filePathName">Icon Image file Path + name</param>
    private void SetItemImage(string filePathName)
    {
        string iconPath =   "GameData/" + filePathName;
        Texture m_Texture = EodResourceManager.Get.LoadTexture(iconPath);

        // A texture that fails to load falls back to the atlas sprite from the same image row.
        if(m_Texture == null)
        {
            SetSpriteImage();
        }
        else
        {
            // Any UISprite added by the fallback is switched off so the texture shows. This
            // reverses the state left by SetSpriteImage.
            UISprite spriteIcon = m_ItemIcon.GetComponent<UISprite>();
            if(spriteIcon != null) spriteIcon.enabled = false;
            m_ItemIcon.enabled = true;
            m_ItemIcon.mainTexture = m_Texture;
        }
    }

    /// <summary>
    /// Sprite로 Item Setting
    /// </summary>
    private void SetSpriteImage()
    {
        // m_itemData is non-null here, since this method is reached only after SetItemImage
        // checked it.
        GameDataScript.Image imageData =  EodGameDatascriptManager.Get.ImageTable.GetData(m_itemData.iconImageCode);
        if(imageData != null)
        {
            // The UITexture is hidden behind a UISprite on the same object at the same depth.
            // The UITexture is kept disabled, so later texture loads on this panel still reach it.
            UISprite spriteIcon = m_ItemIcon.GetComponent<UISprite>();
            if(spriteIcon == null) spriteIcon = m_ItemIcon.gameObject.AddComponent<UISprite>();
            spriteIcon.enabled = true;
            spriteIcon.depth = m_ItemIcon.depth;
            m_ItemIcon.enabled = false;
            
            // The atlas is loaded from Resources by the image row's atlas name. If that fails, the
            // sprite is enabled with its previous atlas and name.
            GameObject gameSpriteAtlas = Resources.Load(imageData.atlasName) as GameObject;
            
            if(gameSpriteAtlas != null)
            {
                spriteIcon.atlas = gameSpriteAtlas.GetComponent<UIAtlas>();
                spriteIcon.spriteName = imageData.fileName;
            }
        }
    }

    public void OnClickClose()
    {
        if(Input.touchCount > 1) return;        
    }

    public void OnClickStarRewardItemReceipt()
    {
        if(Input.touchCount > 1) return;

        // Tap-to-claim does nothing once 4 tiers are claimed. The star total is not checked here.
        if(m_rewardedClearGrade < 4)
        {
            SendNetworkMatchStageArenaAsyncEvent();
        }
    }

    public void SendNetworkMatchStageArenaAsyncEvent()
    {
        // The matching user info is cleared before the request, and a waiting UI is shown that
        // only the complete callback removes.
        EodDataManager.Get.m_matchingUserInfo = null;

        EodUIManager.Get.CreateWaitingUI(true, true, true);

        rewardActClearGradeEvent = EodNetworkManager.Get.GetEventHandlerTest<RewardActClearGradeEvent>(Protocol.Common.Define.eProtocolCode.RewardActClearGrade);
        // Both callbacks are attached before Transfer, so the request is filled by OnTransfer and
        // the reply is handled by OnComplete.
        rewardActClearGradeEvent.OnTransfer = OnTransferRewardActClearGradeEvent;
        rewardActClearGradeEvent.OnComplete = OnCompleteRewardActClearGradeEvent;
        rewardActClearGradeEvent.Transfer();
    }

    private void OnTransferRewardActClearGradeEvent(Protocol.Game.RewardActClearGrade.Request request)
    {
        CAutoLoginAccount autoLoginAccount = new CAutoLoginAccount();
        // The authentication number is set only when the saved auto-login account loads from the
        // registry.
        if (EodRegistManager.Get.LoadReg_Class(EodRegistManager.ERegID.eAutoLoginAccount, autoLoginAccount))
        {
            request.authenticationNumber = UInt64.Parse(autoLoginAccount.strAutoLoginNumber);
        }

        Data.CharacterInfo infoCharacter = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if(infoCharacter != null)
        {
            request.characterId = infoCharacter.CharacterID;
        }

        // The act is narrowed to sbyte, and the requested tier is one past the claimed count. For
        // example, 2 claimed asks for tier 3.
        request.actNumber = (sbyte)m_nowAct;
        request.actClearRewardGrade = m_rewardedClearGrade+1;
    }

    private void OnCompleteRewardActClearGradeEvent(int result, Protocol.Game.RewardActClearGrade.Response response)
    {
        // The waiting UI is removed for every result, including codes with no case below.
        EodUIManager.Get.RemoveWaitingUI();

        switch (result)
        {
            //Success
            case 0:
            {
                if(response != null)
                {
                    string itemName = m_itemData != null ? EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemData.nameTextKey) : string.Empty;

                    EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                    EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(264), null, null, null);
                    // The server's tier count replaces the local one, and redrawing then moves the
                    // display to the next tier or to the blocked state.
                    m_rewardedClearGrade = response.actClearRewardGrade;
                    SetActClearGradeRewardInfo();
                }
            }
            break;

            case 632:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                // Code 632 shows a raw message, "632 Error!!", instead of table text.
                string strMessage = string.Format("{0} {1}", result, "Error!!");
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, strMessage, null, null, null);
            }
            break;

            case 2001:
            {
                EodStateManager.Get.InState(eStatePosition.OkMessageButton);
                EodUISystemMessage.Get.SetText(EodUISystemMessage.eState.OK, EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(176), null, null, null);
            }
            break;
        }
    }
    #endregion
}
