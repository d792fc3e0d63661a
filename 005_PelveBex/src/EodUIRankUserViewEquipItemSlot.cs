/*
 * Drives one equipment card in two stages. SetRankUserViewEquipItemSlot fixes the slot's equipment
 * type, shows its type icon and hides every item part. SetEquipItemData then binds an item and the
 * owning entity, looks up the item row and switches each part with one flag that is true only when
 * both the item and its row exist. The set badge appears when at least two of the entity's
 * equipped items share this item's set group. A click opens a detail popup under the parent window
 * for the bound item.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;
using PelveBex.EvilOfDarkness.Client;
using PelveBex.EvilOfDarkness.Data;
using System.Collections.Generic;
using Define = PelveBex.EvilOfDarkness.Client.Define;



/// <summary>
/// One equipment card in the ranking view: slot-type icon, item image over a grade background, rune
/// sockets, enhance level, grade, lorvitor mark and set icon, with a popup on click.
/// </summary>
public sealed class EodUIRankUserViewEquipItemSlot : MonoBehaviour
{
    /// <summary>
    /// Assigned only by SetRankUserViewEquipItemSlot, and left unchanged when the type passed is
    /// None.
    /// </summary>
    private eEquipType slotEquipType;                         //! UI 장비 슬롯 타입
    public eEquipType SlotEquipType { get { return slotEquipType; } }

    ///////////////////////////////////////////////////////////// 장비아이템 image
    public GameObject runeStoneSlot1;                           //! 카드 하단부 룬 슬롯
    public GameObject runeStoneSlot2;                           //! 카드 하단부 룬 슬롯

    public GameObject gradeRoot;                                //! 등급표시 루트

    public UITexture textureRuneIcon1;                          //! 룬 아이콘
    public UITexture textureRuneIcon2;                          //! 룬 아이콘
    public GameObject lorvitorMarkCover;                             //! 녹스마크
    public UITexture textureItemIcon;                           //! 카드 이미지 아이콘
    public UITexture textureItemIconBack;                       //! 카드 뒷배경 아이콘
    public UISprite spriteEquipTypeIcon;                        //! 장비 장착타입 
    public UISprite spriteSetIcon;                              //! 셋 이미지
    ////////////////////////////////////////////////////////////

    //////////////////////////////////////////////////// 강화 표시
    public UILabel labelGrade;                                  //! 장비 등급
    public UILabel labelEnhanceLevel;                           //! 강화수치
    /////////////////////////////////////////////////////////////

   

    private ItemInfo m_itemInfo;                                //! 아이템 정보
    private Item itemData;                                      //! 아이템 기본정보
    /// <summary>
    /// Records whether the last set check found at least two pieces of the same set.
    /// </summary>
    public bool m_SetItemCheck;                                 //! 세트 미리보기 체크

   

    private UISprite m_SpriteSetEffect;
    private EodUIRankUserViewWindow parent;

    void Awake()
    {
        
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize()
    {
        InitializeText();

    }

    private void InitializeText()
    {
    }

    public void SetRankUserViewEquipItemSlot(eEquipType equipType)
    {
        Initialize();

        // None returns after the reset, so the card's parts stay as they were.
        if (equipType == eEquipType.None)
            return;

        slotEquipType = equipType;

        SetEquipTypeIcon(equipType);
        SetRuneStoneImage(false);
        SetItemImage(false);
        SetItemLevel(false);      
        SetItemGradeText(false);
        SetLorvitorMark(false);      
        SetItemSetEffect(false, null);
        

    }
    public void SetEquipItemData(EodUIRankUserViewWindow parent, ItemInfo pItem, EodEntity entity)
    {
        m_itemInfo = pItem;
        this.parent = parent;

        if (pItem != null)
            itemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)pItem.GeneralTypeCode);


        // A single flag drives every part; for example, an item whose code is missing from the
        // item table gives false, and the whole card stays hidden.
        bool activeValue = (m_itemInfo == null || itemData == null) ? false : true;

        SetRuneStoneImage(activeValue);
        SetItemImage(activeValue);
        SetItemLevel(activeValue);
        SetLorvitorMark(activeValue);
        SetItemGradeText(activeValue);
        SetItemSetEffect(activeValue, entity);

    }
    /// <summary>
    /// Types with no case here get an empty sprite name.
    /// </summary>
    private void SetEquipTypeIcon(eEquipType equipType)
    {
        string spriteName = string.Empty;
        switch (equipType)
        {
            case eEquipType.Helmat:
            spriteName = "icon_helmet"; break;

            case eEquipType.Weapon:
            spriteName = "icon_weapon"; break;

            case eEquipType.UpperBody:
            spriteName = "icon_armor"; break;

            case eEquipType.Arm:
            spriteName = "icon_hands"; break;

            case eEquipType.LowerBody:
            spriteName = "icon_pants"; break;

            case eEquipType.Necklace:
            spriteName = "icon_necklace"; break;

            case eEquipType.Shoes:
            spriteName = "icon_shoes"; break;

            case eEquipType.Ring:
            spriteName = "icon_ring"; break;
        }

        spriteEquipTypeIcon.spriteName = spriteName;
    }

    private void SetRuneStoneImage(bool activeValue)
    {
        if (activeValue == false)
        {
            runeStoneSlot1.SetActive(false);
            runeStoneSlot2.SetActive(false);
            return;
        }
        
        if (itemData != null)
        {
            // A socket count of 1 shows only the first rune slot, and 2 or more shows both.
            runeStoneSlot1.SetActive((itemData.socketCount >= 1) ? true : false);
            runeStoneSlot2.SetActive((itemData.socketCount >= 2) ? true : false);

            // Both rune icons are cleared first so that runes from a previously bound item do not
            // linger.
            textureRuneIcon1.mainTexture = null;
            textureRuneIcon2.mainTexture = null;

            int nNum = 0;
            // The first socket option fills icon 1 and every later option writes icon 2, so with
            // three options the third replaces the second. The counter advances even when the
            // lookup fails, so a missing first rune leaves icon 1 blank.
            foreach(var socketItemInfo in m_itemInfo.SocketOptionList)
            {
                Item socketData = EodGameDatascriptManager.Get.ItemTable.GetData(socketItemInfo.generalCode);
                if (socketData != null)
                {
                    if (nNum == 0)
                    {
                        textureRuneIcon1.mainTexture = EodUIBase.GetTexture(socketData);
                    }
                    else
                    { 
                        textureRuneIcon2.mainTexture = EodUIBase.GetTexture(socketData);
                    
                    }

                }

                nNum++;

            }
        }
        else
        {
            runeStoneSlot1.SetActive(false);
            runeStoneSlot2.SetActive(false);
        }
    }

    private void SetLorvitorMark(bool activeValue)
    {
        // Hidden for an empty card; otherwise shown only when the item table marks the item as a
        // lorvitor item.
        lorvitorMarkCover.SetActive(activeValue ? true : false);
        if (activeValue == false)
            return;

        if (itemData != null)
        {
            lorvitorMarkCover.SetActive(itemData.lorvitorItem);
        }
    }

    private void SetItemImage(bool activeValue)
    {
        if (activeValue == false)
        {
            textureItemIcon.mainTexture = null;
            textureItemIconBack.mainTexture = null;
            
            return;
        }

        if (itemData != null)
        {
            textureItemIcon.mainTexture = EodUIBase.GetTexture(itemData);
            string path = "Image/";
            // The background is chosen by the item's grade and loaded from the "Image/" folder
            // under the name that grade maps to.
            string fileName = Define.BackgroundGradeName.GetBackgroundGradeName(itemData.grade);

            textureItemIconBack.mainTexture = EodUIBase.GetTexture(path + fileName);
        }
        else
        {
            textureItemIcon.mainTexture = null;
            textureItemIconBack.mainTexture = null;

        }
    }

    private void SetItemLevel(bool activeValue)
    {
        // The label's object is toggled before the early return, so an empty card hides it.
        labelEnhanceLevel.gameObject.SetActive(activeValue ? true : false);

        if (activeValue == false)
            return;

        if (itemData != null)
        {
            labelEnhanceLevel.text = m_itemInfo.EnhanceLevel.ToString();
        }
        else
        {
            labelEnhanceLevel.gameObject.SetActive(false);
        }
    }

    private void SetItemGradeText(bool activeValue)
    {
        gradeRoot.gameObject.SetActive(activeValue ? true : false);

        if (activeValue == false)
            return;

        if (itemData != null)
        {
           
            // The grade label shows the table's itemGrade value as text.
            labelGrade.text = itemData.itemGrade.ToString();
        }

    }

    /// <summary>
    /// Counts the entity's equipped items whose set group id matches this item's. For example, a
    /// helmet and shoes both in group 7 give a count of 2, which shows the set icon; a count of 1
    /// hides it. The count comes from the entity's equipped list, not from this card.
    /// </summary>
    private void SetItemSetEffect(bool activeValue, EodEntity entity)
    {
        if (activeValue == false) {
            spriteSetIcon.gameObject.SetActive(false);
            return; 
        }

        // 유저 정보 가져오기
        List<ItemInfo> userEquipItem = entity.characterInfo.GetEquipItems(null);

        // 아이템 데이터 가져오기
        int itemGroupId = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_itemInfo.GeneralTypeCode).setGroupId;
        // 아이템그룹 가져오기
        ItemSet itemSet = EodGameDatascriptManager.Get.ItemSetTable.GetData(itemGroupId);

        // With no set row, the method returns and leaves the icon and m_SetItemCheck as they were.
        if (itemSet == null) return;

      
        int checkCount = 0;
        foreach (var equipItem in userEquipItem)
        {
           
            if (EodGameDatascriptManager.Get.ItemTable.GetData((int)equipItem.GeneralTypeCode).setGroupId == itemGroupId)
            {
                checkCount++;
            }
        }
      
        if (checkCount >= 2)
        {
            m_SetItemCheck = true;
            // 이미지 세팅 
            spriteSetIcon.gameObject.SetActive(true);
            // The sprite name comes from the image table; a missing row keeps the current sprite
            // name.
            Image imageData = EodGameDatascriptManager.Get.ImageTable.GetData(itemSet.iconImageCode);
            if (imageData != null)
            {
                spriteSetIcon.spriteName = imageData.fileName;
            }
            else
            { 
            
            }
          
        }
        else
        {
            m_SetItemCheck = false;
            spriteSetIcon.gameObject.SetActive(false);
        }

    }

    // 창 띄우기
    public void OnClickItem()
    {
        // Multi-touch taps and taps on an empty card do nothing.
        if (Input.touchCount > 1)
            return;

        if (m_itemInfo == null)
            return;

        // The state change is entered before the popup is generated.
        EodStateManager.Get.InState(eStatePosition.RankUserViewSelectItemInfo);
        // The popup is parented under the window given to SetEquipItemData, so that call must have
        // run first.
        EodUIRankUserViewSelectItemInfo viewSelectItemInfo = EodUIManager.Get.GenerateUIUnit("RankUserViewSelectItemInfo", parent.transform) as EodUIRankUserViewSelectItemInfo;
        if (viewSelectItemInfo != null)
        {
            viewSelectItemInfo.SetVisible(true);
            viewSelectItemInfo.SetEodUIFriendViewSelectItemInfo(m_itemInfo, parent.entity);
        }

    }
    
}
