/*
 * Runs the chat window, switching between a compact button view and a full view and filling its
 * localized tab and option labels. Each time the window is shown, the labels are reloaded and the
 * compact view is restored. Entering the full view also registers the ChatFullMode state with
 * EodStateManager, while OnButtonMode leaves the current state through OutState. ChatModeBack only
 * swaps the panels back.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIChat : EodUIBase
{
    /// <summary>
    /// Button is the compact view and Full the expanded one; SetMode shows exactly one of the two
    /// panel roots.
    /// </summary>
    public enum eMode
    {
        Button = 0,
        Full,
    }

    /// <summary>
    /// Filter tabs, with eMAX as the count of real modes; the field below starts at eMAX, so no
    /// filter is selected at first.
    /// </summary>
    public enum eCHAT_FILTER_MODE
    {
        eALL = 0,
        eFRIEND,
        eSABAS,

        eMAX
    }

    eCHAT_FILTER_MODE	m_ChatFilterMode = eCHAT_FILTER_MODE.eMAX;

    const int TOTAL_CHAT_MAX_COUNT = 100;
    const int FULL_CHAT_MAX_COUNT = 200;
    const int MINI_CHAT_MAX_COUNT = 2;

    const int TARGET_MAX_COUNT = 5;

    const int TARGET_DEFAULT_COUNT = 2;

    public GameObject m_FullChatListMain;
	public GameObject m_MiniChatListMain;

	public GameObject m_ChatMiniMain;
	public GameObject m_ChatFullMain;

	public UIInput		m_ChatInput;

	public UIPopupList	m_ChatTargetList;

    public UISprite m_MainBG;
    public BoxCollider m_MainBC;
    
    public UILabel labelAllChatTabDesc;
    public UILabel labelFriendChatTabDesc;

    public UILabel labelGuildChatDesc;
    public UILabel labelFilterChatDesc;
    public UILabel labelFriendSelectDesc;
    public UILabel labelLoginFriendDesc;
    public UILabel labelChatSettingDesc;

    Vector3	m_ChatHeight;
	Vector3	m_ChatTempPos;

	/// <summary>
	/// Last mode applied by SetMode; it changes only through that method.
	/// </summary>
	eMode mode;

    public UILabel m_ItemName;
    public UILabel m_ItemID;

    void Update()
    {
    }

    /// <summary>
    /// Showing the window always resets it to Button mode; hiding it leaves the current mode and
    /// panels unchanged.
    /// </summary>
    public override void SetVisible(bool visible)
	{
        base.SetVisible(visible);

        if (visible == true)
        {
            Initialize();
            SetMode(eMode.Button);
        }
	}

	void Initialize()
	{
        InitializeText();
    }

    public void InitializeText()
    {
        // Each label is cleared before it is loaded, so a missing text entry leaves it blank
        // rather than stale; the ids run 21052 to 21058.
        labelAllChatTabDesc.text = string.Empty;
        labelFriendChatTabDesc.text = string.Empty;

        labelGuildChatDesc.text = string.Empty;
        labelFilterChatDesc.text = string.Empty;
        labelFriendSelectDesc.text = string.Empty;
        labelLoginFriendDesc.text = string.Empty;
        labelChatSettingDesc.text = string.Empty;


        labelAllChatTabDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21052);
        labelFriendChatTabDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21053);

        labelGuildChatDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21054);
        labelFilterChatDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21055);
        labelFriendSelectDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21056);
        labelLoginFriendDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21057);
        labelChatSettingDesc.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21058);

    }

	public void OnFullMode()
	{
		SetMode(eMode.Full);
	}

	/// <summary>
	/// Exits the current state through the state manager without touching the panels or the mode
	/// field.
	/// </summary>
	void OnButtonMode()
	{
		EodStateManager.Get.OutState();
	}

	/// <summary>
	/// Only swaps the panels back; it does not call OutState.
	/// </summary>
	public void ChatModeBack()
	{
		SetMode(eMode.Button);
	}

	void SetMode(eMode modeType)
	{
		mode = modeType;

		if (mode == eMode.Button)
		{
			m_ChatMiniMain.SetActive(true);
			m_ChatFullMain.SetActive(false);
		}
		else if (mode == eMode.Full)
		{
			// The state is entered before the panels are swapped, so state handlers run while the
			// compact panel is still showing.
			EodStateManager.Get.InState(eStatePosition.ChatFullMode);

			m_ChatMiniMain.SetActive(false);
			m_ChatFullMain.SetActive(true);
		}
	}
}
