/*
 * Shows a single item in the upgrade screen: its enhancement level, its icon over a grade-coloured
 * background, and one marker per grade step. SetUpgradeItemSlot resets the slot, stores the parent
 * popup and the ItemInfo, and fills the visuals only when the info is non-null. With null info,
 * m_InstanceID stays 0 and the textures and grade markers keep their previous state. Textures load
 * from "GameData/" plus a path through EodResourceManager, and a failed load leaves the current
 * texture in place.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using Item = PelveBex.EvilOfDarkness.GameDatascript.Item;

public sealed class EodUIUpgradeItemSlot : MonoBehaviour {

    public EodUIItemUpgradePopup m_Parent;

    public UILabel labelItemUpgradeLevel;
    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;

    /// <summary>
    /// One marker per grade step. The list needs at least as many entries as the highest ItemGrade
    /// value, otherwise SetItemGrade indexes past its end.
    /// </summary>
    public List<GameObject> m_GradeList;

    public List<EodUIItemRuneStoneSocketSlot> m_ItemRuneStoneSocketSlotList;

    public ItemInfo m_itemInfo;
    /// <summary>
    /// ID of the shown item. Initialize resets it to 0, which therefore marks an empty slot.
    /// </summary>
    public ulong m_InstanceID;

    // Use this for initialization
    void Awake()
    {

    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();
        m_InstanceID = 0;
    }

    private void InitializeText()
    {
        labelItemUpgradeLevel.text = string.Empty;
    }

    public void SetUpgradeItemSlot(EodUIItemUpgradePopup pParent, ItemInfo pitemInfo)
    {
        Initialize();
        m_Parent = pParent;
        m_itemInfo = pitemInfo;

        if (m_itemInfo != null)
        {
            m_InstanceID = pitemInfo.ID;
            SetItmeUpgradeLevel();
            SetItemImage();
            SetItemGrade();
            SetItemRuneStoneSocketSlot();
        }
    }

    private void SetItmeUpgradeLevel()
    {
        labelItemUpgradeLevel.text = string.Empty;
        labelItemUpgradeLevel.text = m_itemInfo.EnhanceLevel.ToString();
    }

    private void SetItemImage()
    {
        string backgroundImageFilePath = string.Empty;
        // The background path depends only on the item's grade. It is loaded only when the icon's
        // image row also exists.
        backgroundImageFilePath = BackgroundGradeName.GetBackgroundGradeName(m_itemInfo.ItemGrade);

        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            PelveBex.EvilOfDarkness.GameDatascript.Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);
            if (imageData != null)
            {
                // The icon path is the image row's filePath joined directly with its fileName. The
                // background lives under "Image/".
                SetItemImage(false, imageData.filePath + imageData.fileName);
                SetItemImage(true, @"Image/" + backgroundImageFilePath);
            }
        }
    }

    void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string resourcePath = "GameData/" + filePathName;
        Texture iconTexture = EodResourceManager.Get.LoadTexture(resourcePath);
        if (iconTexture == null)
        {
            return;
        }

        if (backgroundCheck)
            m_BackgroundIcon.mainTexture = iconTexture;
        else
            m_ItemIcon.mainTexture = iconTexture;
    }

    private void SetItemGrade()
    {
        // Hides every marker first so that a lower-grade item does not keep a previous item's
        // extra markers.
        foreach (GameObject grade in m_GradeList)
        {
            NGUITools.SetActive(grade, false);
        }

        if (m_itemInfo != null)
        {
            if ((int)m_itemInfo.ItemGrade > 0)
            {
                // Grade N turns on markers 0 to N-1. For example, grade 3 shows the first three.
                for (int i = 0; i < (int)m_itemInfo.ItemGrade; i++)
                {
                    NGUITools.SetActive(m_GradeList[i], true);
                }
            }
        }
    }

    #region 소멸스톤 홈표시
    /// <summary>
    /// When the item's table row exists, every rune stone socket slot is hidden; otherwise the
    /// slots are left as they are.
    /// </summary>
    public void SetItemRuneStoneSocketSlot()
    {
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);
        if (itemData != null)
        {
            foreach (EodUIItemRuneStoneSocketSlot itemRunStoneSocket in m_ItemRuneStoneSocketSlotList)
            {
                NGUITools.SetActive(itemRunStoneSocket.gameObject, false);
            }
        }
    }
    #endregion

    public void OnClose()
    {

    }
}
