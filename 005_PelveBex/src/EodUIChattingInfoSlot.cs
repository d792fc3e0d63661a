/*
 * Renders one chat message as a colored line in a list slot and lets a tap on it pick the
 * message's sender as the whisper target. SetEodUIChattingInfoSlot stores the owning chat window
 * and the message, clears the label and, when a message is given, has SetChatting build the label
 * text from the message's chattingType. GetBoxColiderCenter and GetBoxColiderSize size a click box
 * from the label's printed height. OnClickChattingMsg reads the stored parent and message, so it
 * depends on the setter having run first.
 */
using UnityEngine;

public sealed class EodUIChattingInfoSlot : EodUIBase
{
    /// <summary>
    /// Assigned only in SetEodUIChattingInfoSlot; while it is null a click on the slot does
    /// nothing.
    /// </summary>
    private EodUIChatting                                       m_mainParent            = null;
    public  CChattingMsgInfo                                    m_chattingInfo          = null;

    #region UI

    public  UILabel                                             m_labelChattingInfo;

    #endregion

    void Awake()
    {
    }

    void Start()
    {
        
    }

    void Update()
    {
    }

    public override void SetVisible(bool visible)
    {
        base.SetVisible(visible);

        if( visible )
        {
        }
    }

    public void Initialize()
    {
        InitializeText();
    }
    void InitializeText()
    {
        m_labelChattingInfo.text = string.Empty;
    }

    /// <summary>
    /// Initialize runs before the new message is stored, so a reused slot given a null message
    /// shows an empty label rather than its previous line.
    /// </summary>
    public void SetEodUIChattingInfoSlot(EodUIChatting pParent, CChattingMsgInfo pChattingInfo)
    {
        this.Initialize();
        m_mainParent    = pParent;
        m_chattingInfo  = pChattingInfo;

        if( m_chattingInfo != null )
        {
            SetChatting();
        }

    }

    /// <summary>
    /// Requires m_chattingInfo to be non-null. The label is cleared first, so any chattingType
    /// without a case below leaves the slot blank.
    /// </summary>
    public void SetChatting()
    {
        m_labelChattingInfo.text   = string.Empty;
        string strText = string.Empty;
        string strTextMsg = string.Empty;
        string strTextName = string.Empty;

        switch (m_chattingInfo.chattingType)
        {
            case 0: // 일반대화
                strText     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21201);  // 일반

                strTextName = m_chattingInfo.strSender;

                // The result is: color code 0, the tag in square brackets, color code 1, the
                // sender in angle brackets, then the message in white; for sender "Ann" and
                // message "hi" it reads "{c0}[tag] {c1}<Ann> [ffffff]hi".
                m_labelChattingInfo.text   = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",   EodDataManager.Get.GetColorToString(0), strText, EodDataManager.Get.GetColorToString(1), strTextName, m_chattingInfo.strMsg );
                break;
            case 1: // 귓속말
                strText     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21202);  // 귓속말
                // The player's own line (sendType 2, named by its receiver) picks text 21237 and a
                // received one 21238 to wrap the name, as the mini chat does; clan and party pick by sendType 1.
                if (m_chattingInfo.sendType == 2)
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
                }
                else
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
                }

                // Unlike the other chat kinds, the message part here reuses color code 3 from the
                // tag instead of white.
                strTextMsg  = string.Format("{0}[{1}] {2}<{3}> {4}{5}",   EodDataManager.Get.GetColorToString(3), strText, EodDataManager.Get.GetColorToString(1), strTextName, EodDataManager.Get.GetColorToString(3), m_chattingInfo.strMsg );
                m_labelChattingInfo.text   = strTextMsg;
                break;
            case 2: // 클랜
                strText     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21203);  // 클랜
                if (m_chattingInfo.sendType == 1)
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
                }
                else
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
                }

                // Clan and party lines share this layout and color code 2 for the tag, differing
                // only in the tag text.
                m_labelChattingInfo.text   = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",   EodDataManager.Get.GetColorToString(2), strText, EodDataManager.Get.GetColorToString(1), strTextName, m_chattingInfo.strMsg );
                break;
            case 3: // 파티
                strText     = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21204);  // 파티원
                if (m_chattingInfo.sendType == 1)
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21237), m_chattingInfo.strSender);
                }
                else
                {
                    strTextName = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21238), m_chattingInfo.strSender);
                }

                m_labelChattingInfo.text   = string.Format("{0}[{1}] {2}<{3}> [ffffff]{4}",   EodDataManager.Get.GetColorToString(2), strText, EodDataManager.Get.GetColorToString(1), strTextName, m_chattingInfo.strMsg );
                break;
            case 101: // 스킬패치알림
                // strMsg must hold a name and a numeric skill ID separated by ';'. For "Ann;1203"
                // the skill ID 1203 fills {0} and "Ann" fills {1} of text 384. A missing second
                // field throws IndexOutOfRangeException, and a non-numeric one throws
                // FormatException.
                string[] strSplit101 = System.Text.RegularExpressions.Regex.Split(m_chattingInfo.strMsg, ";");
                string strUserName = strSplit101[0];
                int nSkillID = int.Parse(strSplit101[1]);
                m_labelChattingInfo.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(384), nSkillID, strUserName);
                break;
            case 102: // 버프스킬패치알림
                // Same layout as the case above, formatted into text 385 instead.
                string[] strSplit102 = System.Text.RegularExpressions.Regex.Split(m_chattingInfo.strMsg, ";");
                string strUserName102 = strSplit102[0];
                int nSkillID102 = int.Parse(strSplit102[1]);
                m_labelChattingInfo.text = string.Format(EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(385), nSkillID102, strUserName102);
                break;
        }
	}

    /// <summary>
    /// The x center of 260 is half the fixed width of 520 used by GetBoxColiderSize. The y value
    /// works out to minus half the printed height, so a label 40 high gives a center of y = -20.
    /// </summary>
    public Vector3 GetBoxColiderCenter()
    {
        Vector3 vCenter = new Vector3();
        vCenter.x       = 260;
        Vector2         vSize  = m_labelChattingInfo.printedSize;
        float           nPosY  = vSize.y * 0.5f - vSize.y;
        vCenter.y       = nPosY;
        return vCenter;
    }
    public Vector3 GetBoxColiderSize()
    {
        Vector3 vSize = new Vector3();
        vSize.x       = 520;
        vSize.y       = m_labelChattingInfo.printedSize.y;
        vSize.z       = 1;
        return vSize;
    }


    /// <summary>
    /// Touches with more than one finger are ignored. The sender becomes the receiver only while
    /// the parent is in whisper mode, and the talk state is then refreshed with that name.
    /// </summary>
    public void OnClickChattingMsg()
    {
        if( 1 < Input.touchCount )
        {
            return;
        }

        if( m_mainParent != null )
        {
            if (m_mainParent.m_eChattingType == eChattingType.eWhisper)
            {
                m_mainParent.m_strReceiveUserName = m_chattingInfo.strSender;
                m_mainParent.SetTalkMsgState(m_mainParent.m_eChattingType, m_mainParent.m_strReceiveUserName);
            }
        }
    }
}
