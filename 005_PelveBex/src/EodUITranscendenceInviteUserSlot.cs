/*
 * Fills one row of a transcendent party-invite list from a CMatchingUserInfo: class icon, name
 * with optional guild, a character level coloured by whether it reaches the first transcendent
 * stage's recommended level, and guardian level. SetEodUITranscendenceInviteUserSlot must run
 * first, since the other methods read m_matchingUserInfo or m_mainParent. The select and inviting
 * buttons swap visibility and add or remove the user's nickname in the parent's
 * m_listMatchingUserNickName, then ask the parent to refresh. SetLobbyState turns a numeric state
 * code into the select button's text.
 */
using System;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness;
using static PelveBex.EvilOfDarkness.Define.Character;
using UnityEngine;
using CharacterInfo = PelveBex.EvilOfDarkness.Data.CharacterInfo;
using Trace = PelveBex.Debugging.Trace;

public sealed class EodUITranscendenceInviteUserSlot : MonoBehaviour
{
    public EodUITranscendencePartyInvitePopup m_mainParent;

    public CMatchingUserInfo m_matchingUserInfo;

    /// <summary>
    /// Only one of these two buttons is active at a time: select adds the user, inviting takes them
    /// back off.
    /// </summary>
    public GameObject m_btnUserSelect;
    public GameObject m_btnUserserInviting;

    public UISprite spriteClassIcon;
    public UILabel m_labelNickName;
    public UILabel m_labelCharacterLevel;
    public UILabel m_labelGuardianLevel;

    public UILabel m_labelBtnSelectUser;
    public UILabel m_labelBtnUserInvition;

    public UISprite m_imgClass;

    public string m_strNickName;
    /// <summary>
    /// Flipped on each button press; neither button handler reads it.
    /// </summary>
    public bool m_checkSelectInvite = false;

    /// <summary>
    /// Level threshold for this row: the first transcendent stage's recommended level. Initialize
    /// doesn't reset it, so a missing stage leaves the earlier value, 0 on a new row, which every
    /// level passes.
    /// </summary>
    public int m_StateGrade = 0;

    /// <summary>
    /// State code from SetLobbyState; it is -1 after Initialize, and only 2 makes CheckUseState
    /// true.
    /// </summary>
    public int m_userState;

    private void Awake()
    {

    }

    private void Start()
    {

    }

    private void Update()
    {
    }

    /// <summary>
    /// Clears labels and state and shows the select button; the set-up method calls this first so a
    /// reused row starts clean.
    /// </summary>
    public void Initialize()
    {
        InitializeText();
        
        m_strNickName = string.Empty;
        ActiveBtnSelectUser(true);
        ActiveBtnUserInviting(false);
        
        m_matchingUserInfo = null;

        m_userState = -1;

        m_checkSelectInvite = false;
    }

    private void InitializeText()
    {
        m_labelNickName.text = string.Empty;
        m_labelCharacterLevel.text = string.Empty;
        m_labelGuardianLevel.text = string.Empty;
        
        m_labelBtnSelectUser.text = string.Empty;
        m_labelBtnUserInvition.text = string.Empty;

        m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21296);
        m_labelBtnUserInvition.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21383);
    }

    public void ActiveBtnSelectUser(bool bCheck)
    {
        NGUITools.SetActive(m_btnUserSelect, bCheck);
    }

    public void ActiveBtnUserInviting(bool bCheck)
    {
        NGUITools.SetActive(m_btnUserserInviting, bCheck);
    }
                    
    /// <summary>
    /// Reads the local player's selected character's class, not the listed user's; an empty icon
    /// name keeps the current sprite.
    /// </summary>
    public void SetClassImage()
    {
        CharacterInfo hero = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (hero != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Character nowData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(hero.ClassType);
            if (nowData.iconImageName == string.Empty)
                return;

            m_imgClass.spriteName = nowData.iconImageName;
        }
        else
        {
            Trace.LogError("EodUIOccupationPopup - SetMyClassImage");
        }
    }

    public void SetEodUITranscendenceInviteUserSlot(EodUITranscendencePartyInvitePopup pParent, CMatchingUserInfo pMatchingUserInfo)
    {
        // Initialize runs before the parent and user info are stored, because it sets
        // m_matchingUserInfo to null.
        Initialize();

        m_matchingUserInfo = pMatchingUserInfo;
        m_mainParent = pParent;

        PelveBex.EvilOfDarkness.GameDatascript.TranscendentStage stageData = EodGameDatascriptManager.Get.TranscendentStageTable.GetDataFirst();
        if(stageData != null)
        {
            m_StateGrade = stageData.recommendLevel;
        }
        else
        {
            Trace.LogError("EodUITranscendenceInviteUserSlot - SetEodUITranscendenceInviteUserSlot");
        }

        CharacterInfo hero = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // With no user info, the labels stay as Initialize left them and an error is logged.
        if (m_matchingUserInfo != null)
        {
            SetCharacterIcon();
            SetCharacterName();
            SetCharacterLevel();
            SetGuarianLevel();
        }
        else
        {
            Trace.LogError("[SetEodUITranscendenceInviteUserSlot] - eodNull");
            return;
        }
    }
            
    public void SetCharacterIcon()
    {
        // The class is stored as a number in the user info and cast to eClass for the table
        // lookup; a missing row or empty icon name keeps the current sprite.
        PelveBex.EvilOfDarkness.GameDatascript.Character nowData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass((eClass)m_matchingUserInfo.characterClass);
        if (nowData == null)
            return;
        
        if (!String.IsNullOrEmpty(nowData.iconImageName))
        {
            spriteClassIcon.spriteName = nowData.iconImageName;
        }
    }

    public void SetCharacterName()
    {
        m_strNickName = m_matchingUserInfo.strNickName;
        // A non-empty guild name selects a format text that takes guild then nickname; otherwise
        // the label shows the nickname alone.
        if ((m_matchingUserInfo.strGuildName != string.Empty)
        || (m_matchingUserInfo.strGuildName != string.Empty))
        {
            // The shown guild is the listed player's guild name.
            m_labelNickName.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21295), m_matchingUserInfo.strGuildName, m_matchingUserInfo.strNickName);
        }
        else
        {
            m_labelNickName.text = m_matchingUserInfo.strNickName;
        }
    }

    public void SetCharacterLevel()
    {
        m_labelCharacterLevel.text = string.Format("Lv.{0}", m_matchingUserInfo.characterLevel);
        // Example: with a recommended level of 30, a user at level 30 gets colour 0 and a user at
        // 28 gets colour 1; the same comparison in CheckCharacterLevel makes both buttons ignore
        // the user at 28.
        if (m_matchingUserInfo.characterLevel >= m_StateGrade)
        {
            m_labelCharacterLevel.color = EodDataManager.Get.GetLabelTextColor(0);
        }
        else
        {
            m_labelCharacterLevel.color = EodDataManager.Get.GetLabelTextColor(1);
        }
    }

    public void SetGuarianLevel()
    {
        m_labelGuardianLevel.text = string.Format("GD Lv.{0}", m_matchingUserInfo.guardianLevel);
        m_labelGuardianLevel.color = EodDataManager.Get.GetLabelTextColor(3);
    }
    
    /// <summary>
    /// Removes the nickname once: List.Remove drops only the first match, and the break stops the
    /// foreach after the list has changed.
    /// </summary>
    public void RemoveUserNickName(string strNickName)
    {
        foreach(string now in m_mainParent.m_listMatchingUserNickName)
        {
            if(now == strNickName)
            {
                m_mainParent.m_listMatchingUserNickName.Remove(strNickName);
                break;
            }
        }
    }
        
    /// <summary>
    /// Codes 0 to 10 each pick a text; code 2 chooses between two texts by the level threshold, and
    /// any other code shows the same text as 0.
    /// </summary>
    public void SetLobbyState(int nState)
    {
        m_userState = nState;
        switch(nState)
        {
            case 0:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21296);
                break;
            case 1:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21373);
                break;
            case 2:
                {
                    if(m_matchingUserInfo.characterLevel >= m_StateGrade)
                    {
                        m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21303);
                    }
                    else
                    {
                        m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21374);
                    }
                }
                break;
            case 3:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21375);
                break;
            case 4:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21376);
                break;
            case 5:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21377);
                break;
            case 6:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21378);
                break;
            case 7:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21379);
                break;
            case 8:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21380);
                break;
            case 9:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21381);
                break;
            case 10:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21382);
                break;
            default:
                m_labelBtnSelectUser.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21296);
                break;
        }
    }

    public bool CheckCharacterLevel()
    {
        bool check = false;

        if(m_matchingUserInfo.characterLevel >= m_StateGrade)
        {
            check = true;
        }

        return check;
    }

    /// <summary>
    /// True only for state code 2.
    /// </summary>
    public bool CheckUseState()
    {
        bool check = false;
        if(m_userState == 2)
        {
            check = true;
        }

        return check;
    }

    /// <summary>
    /// Does nothing for users below the threshold. The nickname is added without a duplicate check,
    /// and the parent is told before the buttons swap.
    /// </summary>
    public void OnClickUserSelect()
    {
        if (Input.touchCount > 1)
            return;

       if(CheckCharacterLevel() == false)
        {
            return;
        }

        if (m_checkSelectInvite == false)
        {
            m_checkSelectInvite = true;
        }
        else
        {
            m_checkSelectInvite = false;
        }
        
        m_mainParent.m_listMatchingUserNickName.Add(m_matchingUserInfo.strNickName);        
        m_mainParent.SelectUserInviteState();
                
        ActiveBtnSelectUser(false);        
        ActiveBtnUserInviting(true);
    }

    /// <summary>
    /// Reverse of select: the parent is refreshed first and the nickname removed afterwards, so
    /// SelectUserInviteState runs while the name is still in the list.
    /// </summary>
    public void OnClickInviting()
    {
        if (Input.touchCount > 1)
            return;

        if (CheckCharacterLevel() == false)
        {
            return;
        }

        if (m_checkSelectInvite == false)
        {
            m_checkSelectInvite = true;
        }
        else
        {
            m_checkSelectInvite = false;
        }
        
        m_mainParent.SelectUserInviteState();

        RemoveUserNickName(m_matchingUserInfo.strNickName);
        
        ActiveBtnSelectUser(true); 
        ActiveBtnUserInviting(false); 
    }	  
}
