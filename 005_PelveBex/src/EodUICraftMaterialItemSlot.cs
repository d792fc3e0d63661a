/*
 * Shows one material needed for the selected craft in the item craft window.
 * SetCraftMaterialItemSlot stores the material unit and need type and takes the craft count from
 * the window. It then fills the name and icon from the item table, caches how many the selected
 * character owns and shows the required quantity. The quantity, its colour and the owned count are
 * filled only for the create-need type. The window can call SetNeedMaterialItemSlotCount again
 * with a new craft count to refresh the label. GetPossesionMakeItemCount returns how many crafts
 * the owned stock covers. Tapping the slot opens the acquisition-route popup for this material.
 */
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.GameDatascript;
using UnityEngine;


public sealed class EodUICraftMaterialItemSlot : MonoBehaviour
{
    public EodUIItemCraftWindow m_mainParent = null;

    public UILabel m_labelMaterialItemName = null;
    public UILabel m_labelMaterialItemCount = null;

    public UITexture m_ItemIcon = null;

    public CraftMaterial.Unit m_craftMaterial = null;
    public Item m_itemInfo = null;

    public int m_craftMateriaNeedType;  // 획득(0) / 제작(1) 필요 유형 구분.
    public int m_nowMaterialItemCount;  // 아이템 현재 소유 수량
    /// <summary>
    /// Multiplies the per-craft material amount to give the required quantity. It is 1 after
    /// Initialize and is never left at 0 by SetNeedMaterialItemSlotCount.
    /// </summary>
    public int m_PossibleCraftItemCount; // 이 개수만큼 획득, 생산이 가능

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

        m_mainParent = null;
        m_craftMaterial = null;
        m_itemInfo = null;
        // -1 matches no need type, so a reset slot shows no quantity.
        m_craftMateriaNeedType = -1;
        m_nowMaterialItemCount = 0;
        m_PossibleCraftItemCount = 1;
    }

    private void InitializeText()
    {
        m_labelMaterialItemName.text = string.Empty;
        m_labelMaterialItemCount.text = string.Empty;
    }
    public void SetCraftMaterialItemSlot(EodUIItemCraftWindow pParent, CraftMaterial.Unit pCraftMaterial, int craftMateriaNeedType)
    {
        Initialize();

        m_mainParent = pParent;
        m_craftMaterial = pCraftMaterial;
        m_craftMateriaNeedType = craftMateriaNeedType;
        // This reads the parent before any null check, so a parent must be passed in.
        m_PossibleCraftItemCount = m_mainParent.m_nowCalculationMakeItemCount; // 한번에 제작되는 양을 취득해야할 재료로 계산처리함.


        if (m_craftMaterial != null)
        {
            m_itemInfo = EodGameDatascriptManager.Get.ItemTable.GetData(m_craftMaterial.materialItemId);
            if (m_itemInfo != null)
            {
                SetMaterialItemName();

                SetMaterrialItemIcon();
            }
            else
            {
                // Error : craft result itemData not found.
            }

            // The owned count and quantity label are set even when the item lookup fails. Only the
            // name and icon depend on the item record.
            SetMaterialItemCount();
            SetNeedMaterialItemSlotCount(m_PossibleCraftItemCount);
        }
        else
        {
            // Error : craftItem not found.
        }
    }

    public void SetMaterialItemName()
    {
        m_labelMaterialItemName.text = string.Empty;

        m_labelMaterialItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(m_itemInfo.nameTextKey);
    }

    public void SetNeedMaterialItemSlotCount(int nCalculationCount)
    {
        m_labelMaterialItemCount.text = string.Empty;

        m_PossibleCraftItemCount = nCalculationCount;
        // A craft count of zero is treated as one. With a count of 0 and 4 per craft, the label
        // shows "x 4".
        if(m_PossibleCraftItemCount == 0)
        {
            m_PossibleCraftItemCount = 1;
        }

        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        // With no selected character, the label stays empty. For a type other than create-need,
        // the label is also left empty and its colour is not changed.
        if (characterInfo != null)
        {
            // 획득일 때는 의미가 없음 . 제작일 때만 카운트 출력 
            if (m_craftMateriaNeedType == (int)eCraftMaterialNeedType.eCreateNeed_Material)
            {
                // For example, 3 crafts at 4 each gives "x 12".
                int nNeedItemCount = m_PossibleCraftItemCount * m_craftMaterial.materialItemCount;

                m_labelMaterialItemCount.text = string.Format("x {0}", nNeedItemCount);

                // 현재 가지고 있는 숫자에 따른 색상 처리
                ItemInfo pInvenItemInfo = characterInfo.FindWorthes(m_craftMaterial.materialItemId);
                if (pInvenItemInfo != null)
                {
                    // The colour compares owned items with the total in the label; owning 5 of
                    // the 12 above shows gray.
                    if (pInvenItemInfo.Count >= nNeedItemCount)
                    {
                        m_labelMaterialItemCount.color = EodDataManager.Get.GetLabelTextColor((int)eLabelTextColor.Green);
                    }
                    else
                    {
                        m_labelMaterialItemCount.color = EodDataManager.Get.GetLabelTextColor((int)eLabelTextColor.Gray);
                    }
                }
                else
                {
                    // With no inventory entry, the cached owned count is reset to zero and the
                    // quantity is shown in gray.
                    m_nowMaterialItemCount = 0;

                    m_labelMaterialItemCount.color = EodDataManager.Get.GetLabelTextColor((int)eLabelTextColor.Gray);
                }
            }
        }
        else
        {
             // Error : Character Data Not Found.
        }
    }

    // m_nowMaterialItemCount : 필요한 재료를 갖고 있는 수량
    public void SetMaterialItemCount()
    {
        // The count cached here is used by GetPossesionMakeItemCount. For any type other than
        // create-need, it stays at 0 from Initialize.
        PelveBex.EvilOfDarkness.Data.CharacterInfo characterInfo = EodDataManager.Get.GetCharacterInfo(EodDataManager.Get.SelectCharacterID);
        if (characterInfo != null)
        {
            // 획득일 때는 의미가 없음 . 제작일 때만 카운트 
            if (m_craftMateriaNeedType == (int)eCraftMaterialNeedType.eCreateNeed_Material)
            {
                ItemInfo pInvenItemInfo = characterInfo.FindWorthes(m_craftMaterial.materialItemId);
                if (pInvenItemInfo != null)
                {
                    m_nowMaterialItemCount = pInvenItemInfo.Count;
                }
                else
                {
                    m_nowMaterialItemCount = 0;
                }
            }
        }
        else
        {
            // Error : Character Data Not Found.
        }
    }

    public void SetMaterrialItemIcon()
    {
        Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);

        if (pImageInfo != null)
        {
            SetItemImage(pImageInfo.filePath + pImageInfo.fileName);
        }
        else
        {
            // Error : Image table data not found.
        }
    }

    private void SetItemImage(string filePathName)
    {
        // Loads a texture under "GameData/". If that returns null, the icon switches to an atlas
        // sprite.
        string filePathString = "GameData/" + filePathName;
        Texture texture = EodResourceManager.Get.LoadTexture(filePathString);
        if (texture == null)
        {
            SetSpriteImage();
        }
        else
        {
            m_ItemIcon.mainTexture = texture;
        }
    }

    private void SetSpriteImage()
    {
        Image pImageInfo = EodGameDatascriptManager.Get.ImageTable.GetData(m_itemInfo.iconImageCode);

        if (pImageInfo != null)
        {
            // The texture component is replaced by a sprite at the same depth. The sprite name is
            // set only if the atlas prefab loads.
            UISprite sprImage = m_ItemIcon.gameObject.AddComponent<UISprite>();
            sprImage.depth = m_ItemIcon.depth;
            Destroy(m_ItemIcon);

            GameObject objAtlas = Resources.Load(pImageInfo.atlasName) as GameObject;
            if (objAtlas != null)
            {
                sprImage.atlas = objAtlas.GetComponent<UIAtlas>();
                sprImage.spriteName = pImageInfo.fileName;
            }
        }
        else
        {
            // Error : Image table data not found.
        }
    }

    // == 버튼 처리
    public int GetPossesionMakeItemCount()
    {
        int nResultCount = 0;

        // Integer division rounds down: owning 10 with 4 per craft gives 2. A per-craft amount of
        // zero throws DivideByZeroException.
        nResultCount = m_nowMaterialItemCount / m_craftMaterial.materialItemCount;
        return nResultCount;
    }


    public void OnClickCraftMaterialItemSlot() // 재료 세부 경로 팝업 연결
    {
        if (Input.touchCount > 1)
        {
            return;
        }

        if (m_mainParent != null)
        {
            // The route-popup state is entered before the popup is shown. The route info is filled
            // only when a material unit is set, so without one the popup opens without it.
            EodStateManager.Get.InState(eStatePosition.AcquisitionRoutePopup);
            m_mainParent.ActiveAcquisitionRoutePopup(true);
            if (m_craftMaterial != null)
            {
                m_mainParent.SetAcquisitionRouteInfo(m_craftMaterial.materialItemId);
            }
        }    
    }
}
