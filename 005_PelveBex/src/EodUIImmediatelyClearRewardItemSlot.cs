/*
 * Fills one reward item slot. SetEodUIImmediatelyClearRewardItemSlot stores the index and item
 * and, for a non-null item, loads the icon and grade background textures, lights one grade mark
 * per grade step and shows the bonus mark from BonusCheck. A null item leaves every widget as it
 * was. Textures come from EodResourceManager under "GameData/", and a failed load keeps the
 * current texture.
 */
using UnityEngine;
using System.Collections.Generic;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

public sealed class EodUIImmediatelyClearRewardItemSlot : MonoBehaviour
{
    #region UI Widget To Edit
    public UITexture m_ItemIcon;
    public UITexture m_BackgroundIcon;
    public UISprite m_SpriteBonusMark;
    #endregion

    #region public, private Method
    public ItemInfo m_itemInfo = null;

    public int m_SlotIndex;

    /// <summary>
    /// The first N entries light up for an item of grade N, so the list must hold at least as many
    /// entries as the highest grade.
    /// </summary>
    public List<GameObject> m_GradeList;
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

    #region [EodUIItemSlot Initialize Method]

    public void Initialize()
    {
        InitializeText();
    }

    void InitializeText()
    {

    }
    #endregion

    #region [EodUIImmediatelyClearRewardItemSlot Set Method]

    public void SetEodUIImmediatelyClearRewardItemSlot(int nIndex, ItemInfo itemInfo)
    {
        Initialize();

        m_SlotIndex = nIndex;
        m_itemInfo = itemInfo;

        if (m_itemInfo != null)
        {
            //Item
            SetItemImage();
            SetItemGrade();
            SetBonusItem();
        }
        else
        {
            //Money
        }
    }

    private void SetItemImage()
    {
        string filePathName = string.Empty;
        //데이터 테이블에서 아이템 정보를 가져온다.
        Item itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode);

        if (itemData != null)
        {
            // The background path comes from the item's grade and is loaded under "Image/"; the
            // icon path joins the image row's filePath and fileName.
            filePathName = BackgroundGradeName.GetBackgroundGradeName(itemData.grade);

            PelveBex.EvilOfDarkness.GameDatascript.Image itemIconImageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemData.iconImageCode);

            if (itemIconImageData != null)
            {
                SetItemImage(false, itemIconImageData.filePath + itemIconImageData.fileName);
                SetItemImage(true, "Image/" + filePathName);
            }
            else
            {
            }
        }
        else
        {
        }
    }

    private void SetItemImage(bool backgroundCheck, string filePathName)
    {
        string filePath = "GameData/" + filePathName;

        Texture textureObj = EodResourceManager.Get.LoadTexture(filePath);

        // A failed load returns early and leaves the existing texture on both widgets.
        if (textureObj == null)
        {
            return;
        }

        if (backgroundCheck)
        {
            m_BackgroundIcon.mainTexture = textureObj;
        }
        else
        {
            m_ItemIcon.mainTexture = textureObj;
        }

    }

    private void SetItemGrade()
    {
        // Every mark is turned off first so a lower grade after a higher one leaves no extra
        // marks; grade 3 then lights indices 0, 1 and 2.
        foreach (GameObject gradeObj in m_GradeList)
        {
            NGUITools.SetActive(gradeObj, false);
        }

        if (m_itemInfo != null)
        {
            if ((int)m_itemInfo.ItemGrade > 0)
            {
                for (int nCnt = 0; nCnt < (int)m_itemInfo.ItemGrade; nCnt++)
                {
                    NGUITools.SetActive(m_GradeList[nCnt], true);
                }
            }
        }
        else
        {
        }
    }

    private void SetBonusItem()
    {
        // Reads m_itemInfo without a null check, so it is called only from the non-null branch.
        m_SpriteBonusMark.gameObject.SetActive(m_itemInfo.BonusCheck);
    }
    #endregion

    #region [EodUIImmediatelyClearRewardItemSlot Close Method]

    public void OnClose()
    {
    }
    #endregion
}
