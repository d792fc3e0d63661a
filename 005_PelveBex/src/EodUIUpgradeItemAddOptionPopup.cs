/*
 * Shows a popup listing which basic, random and socket option rows an upgraded item has, under the
 * item's name. SetUpgradeItemAddOptionPopup is the entry point. It calls Initialize to load the
 * localized titles and hide every row, then swaps in a fresh TweenScale that widens the popup from
 * zero width. If the parent's upgrade slot holds item info, it fills in the name and shows one row
 * per entry in each option list. Every row is reached through an index switch, and indexes with no
 * matching root are ignored. Item data is always read through m_Parent.m_UpgradeItemSlot, so
 * m_Parent must be assigned before the popup is filled or its OK button is pressed.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIUpgradeItemAddOptionPopup : MonoBehaviour {

    /// <summary>
    /// Owning upgrade popup. Its m_UpgradeItemSlot supplies the item info shown here, and it
    /// receives the close request from the OK button.
    /// </summary>
    public EodUIItemUpgradePopup m_Parent;

    /// <summary>
    /// Row roots for the current basic options, addressed as indexes 0 to 2 by
    /// ActiveBasicOptionRoot.
    /// </summary>
    public GameObject m_BasicOptionRoot1;
    public GameObject m_BasicOptionRoot2;
    public GameObject m_BasicOptionRoot3;

    public GameObject m_RandomOptionRoot1;
    public GameObject m_RandomOptionRoot2;
    public GameObject m_RandomOptionRoot3;

    /// <summary>
    /// There are only two socket roots, so socket index 2 matches no case in
    /// ActiveSocketOptionRoot.
    /// </summary>
    public GameObject m_SocketOptionRoot1;
    public GameObject m_SocketOptionRoot2;

    /// <summary>
    /// Row roots for the next-value columns. Within this class they are only ever hidden, by
    /// Initialize.
    /// </summary>
    public GameObject m_NextBasicOptionRoot1;
    public GameObject m_NextBasicOptionRoot2;
    public GameObject m_NextBasicOptionRoot3;

    public GameObject m_NextRandomOptionRoot1;
    public GameObject m_NextRandomOptionRoot2;
    public GameObject m_NextRandomOptionRoot3;

    public GameObject m_NextSocketOptionRoot1;
    public GameObject m_NextSocketOptionRoot2;

    public UILabel m_LabelItemName;

    public UILabel m_LabelBasicOptionTitle;
    public UILabel m_LabelRandomOptionTitle;
    public UILabel m_LabelSocketOptionTitle;

    public UILabel m_LabelBasicOptionName1;
    public UILabel m_LabelBasicOptionName2;
    public UILabel m_LabelBasicOptionName3;

    public UILabel m_LabelRandomOptionName1;
    public UILabel m_LabelRandomOptionName2;
    public UILabel m_LabelRandomOptionName3;

    public UILabel m_LabelSocketOptionName1;
    public UILabel m_LabelSocketOptionName2;


    /// <summary>
    /// Current-value labels. The Set*Option methods clear them before showing the matching rows.
    /// </summary>
    public UILabel m_LabelBasicOptionNowValue1;
    public UILabel m_LabelBasicOptionNowValue2;
    public UILabel m_LabelBasicOptionNowValue3;

    public UILabel m_LabelRandomOptionNowValue1;
    public UILabel m_LabelRandomOptionNowValue2;
    public UILabel m_LabelRandomOptionNowValue3;

    public UILabel m_LabelSocketOptionNowValue1;
    public UILabel m_LabelSocketOptionNowValue2;

    public UILabel m_LabelBasicOptionNextValue1;
    public UILabel m_LabelBasicOptionNextValue2;
    public UILabel m_LabelBasicOptionNextValue3;

    public UILabel m_LabelRandomOptionNextValue1;
    public UILabel m_LabelRandomOptionNextValue2;
    public UILabel m_LabelRandomOptionNextValue3;

    public UILabel m_LabelSocketOptionNextValue1;
    public UILabel m_LabelSocketOptionNextValue2;

    public UILabel m_LabelBtnUpgradeItemAddOptionPopupOK;

    /// <summary>
    /// Tween that plays the open animation. It is replaced with a new component on every
    /// SetUpgradeItemAddOptionPopup call.
    /// </summary>
    public TweenScale m_PopupScale;
    /// <summary>
    /// Initialize resets this to 0.3 seconds, so a value set in the inspector is overwritten before
    /// each open.
    /// </summary>
    public float m_ScaleDuration = 0.3f;


    void Awake()
    {
        
    }

	// Use this for initialization
	void Start ()
    {

    }

	// Update is called once per frame
	void Update ()
    {

	}

    /// <summary>
    /// Loads the titles and hides every current and next row. Each Set*Option method later re-shows
    /// rows from the item's lists.
    /// </summary>
    public void Initialize()
    {
        InitializeText();

        m_ScaleDuration = 0.3f;

        ActiveBasicOptionRoot(0, false);
        ActiveBasicOptionRoot(1, false);
        ActiveBasicOptionRoot(2, false);

        ActiveRandomOptionRoot(0, false);
        ActiveRandomOptionRoot(1, false);
        ActiveRandomOptionRoot(2, false);

        ActiveSocketOptionRoot(0, false);
        ActiveSocketOptionRoot(1, false);
        // Index 2 has no socket case, so this call does nothing.
        ActiveSocketOptionRoot(2, false);

        ActiveNextBasicOptionRoot(0, false);
        ActiveNextBasicOptionRoot(1, false);
        ActiveNextBasicOptionRoot(2, false);

        ActiveNextRandomOptionRoot(0, false);
        ActiveNextRandomOptionRoot(1, false);
        ActiveNextRandomOptionRoot(2, false);

        ActiveNextSocketOptionRoot(0, false);
        ActiveNextSocketOptionRoot(1, false);
        ActiveNextSocketOptionRoot(2, false);
    }

    /// <summary>
    /// Titles and the OK caption come from the text table by numeric key, in the current language.
    /// </summary>
    private void InitializeText()
    {
        m_LabelBasicOptionTitle.text = string.Empty;
        m_LabelRandomOptionTitle.text = string.Empty;
        m_LabelSocketOptionTitle.text = string.Empty;

        m_LabelBtnUpgradeItemAddOptionPopupOK.text = string.Empty;


        m_LabelBasicOptionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5065);
        m_LabelRandomOptionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5066);
        m_LabelSocketOptionTitle.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(5067);
        m_LabelBtnUpgradeItemAddOptionPopupOK.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(21085);
    }

    /// <summary>
    /// Maps a row index to its root. Indexes other than 0 to 2 fall through the switch silently, so
    /// callers that loop over longer lists do not throw.
    /// </summary>
    public void ActiveBasicOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_BasicOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_BasicOptionRoot2, bCheck);
                break;
            case 2:
                NGUITools.SetActive(m_BasicOptionRoot3, bCheck);
                break;
        }
    }

    public void ActiveRandomOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_RandomOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_RandomOptionRoot2, bCheck);
                break;
            case 2:
                NGUITools.SetActive(m_RandomOptionRoot3, bCheck);
                break;
        }
    }

    public void ActiveSocketOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_SocketOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_SocketOptionRoot2, bCheck);
                break;
        }
    }

    public void ActiveNextBasicOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_NextBasicOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_NextBasicOptionRoot2, bCheck);
                break;
            case 2:
                NGUITools.SetActive(m_NextBasicOptionRoot3, bCheck);
                break;
        }
    }

    public void ActiveNextRandomOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_NextRandomOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_NextRandomOptionRoot2, bCheck);
                break;
            case 2:
                NGUITools.SetActive(m_NextRandomOptionRoot3, bCheck);
                break;
        }
    }

    public void ActiveNextSocketOptionRoot(int nIndex, bool bCheck)
    {
        switch (nIndex)
        {
            case 0:
                NGUITools.SetActive(m_NextSocketOptionRoot1, bCheck);
                break;
            case 1:
                NGUITools.SetActive(m_NextSocketOptionRoot2, bCheck);
                break;
        }
    }

    /// <summary>
    /// The order matters: Initialize hides every row before the item check, so a popup opened with
    /// no item shows only the titles.
    /// </summary>
    public void SetUpgradeItemAddOptionPopup()
    {
        Initialize();

        if (m_PopupScale != null)
        {
            // Removes the previous tween so repeated opens do not stack several TweenScale
            // components on this object.
            Destroy(m_PopupScale);
            m_PopupScale = null;
        }

        m_PopupScale = gameObject.AddComponent<TweenScale>();
        m_PopupScale.duration = m_ScaleDuration;
        // Only x scales, from 0 to 1, over m_ScaleDuration seconds, so the popup opens sideways
        // from a vertical line to full size.
        m_PopupScale.from = new Vector3(0.0f, 1.0f, 1.0f);
        m_PopupScale.to = new Vector3(1.0f, 1.0f, 1.0f);

        // With no item info every row stays hidden, and m_LabelItemName keeps whatever text it
        // had, because InitializeText never clears it.
        if (m_Parent.m_UpgradeItemSlot.m_itemInfo != null)
        {
            SetItemName();
            SetBasicOption();
            SetRandomOption();
            SetSocketOption();
        }
    }

    /// <summary>
    /// Looks the item's name up through the item table and the text table, then prefixes the
    /// enhance level. For example, level 3 with the name "Sword" gives "+3 Sword", and level 0
    /// gives just "Sword".
    /// </summary>
    public void SetItemName()
    {
        string itemName = string.Empty;

        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_Parent.m_UpgradeItemSlot.m_itemInfo.GeneralTypeCode);
        // If the item table has no row for the type code, the name stays empty, and a level 3 item
        // shows as "+3 ".
        if (itemData != null)
        {
            itemName = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemData.nameTextKey);
        }

        int nLevel = (int)m_Parent.m_UpgradeItemSlot.m_itemInfo.EnhanceLevel;
        if ((int)m_Parent.m_UpgradeItemSlot.m_itemInfo.EnhanceLevel == 0)
        {
            m_LabelItemName.text = itemName;
        }
        else
        {
            m_LabelItemName.text = string.Format("+{0} {1}", nLevel, itemName);
        }
    }

    private void SetBasicOption()
    {
        ActiveBasicOptionRoot(0, false);
        ActiveBasicOptionRoot(1, false);
        ActiveBasicOptionRoot(2, false);

        m_LabelBasicOptionName1.text = string.Empty;
        m_LabelBasicOptionName2.text = string.Empty;
        m_LabelBasicOptionName3.text = string.Empty;

        m_LabelBasicOptionNowValue1.text = string.Empty;
        m_LabelBasicOptionNowValue2.text = string.Empty;
        m_LabelBasicOptionNowValue3.text = string.Empty;


        // Shows one row per base option code. For example, two codes show rows 0 and 1 and leave
        // row 2 hidden; counts above three reach indexes the switch ignores.
        for (int i = 0; i < m_Parent.m_UpgradeItemSlot.m_itemInfo.BaseOptonCodeList.Count; i++)
        {
            ActiveBasicOptionRoot(i, true);
        }
    }

    private void SetRandomOption()
    {
        ActiveRandomOptionRoot(0, false);
        ActiveRandomOptionRoot(1, false);
        ActiveRandomOptionRoot(2, false);

        m_LabelRandomOptionName1.text = string.Empty;
        m_LabelRandomOptionName2.text = string.Empty;
        m_LabelRandomOptionName3.text = string.Empty;

        m_LabelRandomOptionNowValue1.text = string.Empty;
        m_LabelRandomOptionNowValue2.text = string.Empty;
        m_LabelRandomOptionNowValue3.text = string.Empty;

        // Random option rows follow the same rule: one row per code, with indexes above 2 ignored.
        for (int i = 0; i < m_Parent.m_UpgradeItemSlot.m_itemInfo.RandomOptonCodeList.Count; i++)
        {
            ActiveRandomOptionRoot(i, true);
        }
    }

    private void SetSocketOption()
    {
        ActiveSocketOptionRoot(0, false);
        ActiveSocketOptionRoot(1, false);

        m_LabelSocketOptionName1.text = string.Empty;
        m_LabelSocketOptionName2.text = string.Empty;

        m_LabelSocketOptionNowValue1.text = string.Empty;
        m_LabelSocketOptionNowValue2.text = string.Empty;

        for (int i = 0; i < m_Parent.m_UpgradeItemSlot.m_itemInfo.SocketOptonCodeList.Count; i++)
        {
            // Only sockets with a generalCode above zero get a visible row. Because the row index
            // follows the list position, row 1 can be shown while row 0 stays hidden.
            if (m_Parent.m_UpgradeItemSlot.m_itemInfo.SocketOptonCodeList[i].generalCode > 0)
            {
                ActiveSocketOptionRoot(i, true);
            }
        }
    }

    /// <summary>
    /// Closing is left to the parent, which is passed false to hide this popup.
    /// </summary>
    public void OnClickUpgradeItemAddOptionPopupOK()
    {
        m_Parent.ActiveUpgradeItemAddOptionPopup(false);
    }
}
