/*
 * Fills the upgrade result popup for one item. SetSelectRegistrationPopup resets the fixed
 * captions from the text table, then, when given an item, writes its name, grade text and colour,
 * grade markers, enhance level, icon and grade background. It also shows one rune-stone socket
 * slot per socket option, while the base-option labels are only cleared. The upgrade panel creates
 * this popup after entering a UI state; OnClose leaves that state, and the close button destroys
 * the popup's GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Client.Define;
using static PelveBex.EvilOfDarkness.Define.Item;

//---------------------------------------------------------------------//
//	class	: EodUIItemUpgradeResult.
//---------------------------------------------------------------------//
public sealed class EodUIItemUpgradeResult : MonoBehaviour
{
    //---------------------------------------------------------------------//
    //	Variables.
    //---------------------------------------------------------------------//
    public UILabel                              m_LabelUpgradeSeuccess = null;
    public UILabel                              m_LabelItemName = null;
    public UILabel                              m_LabelBaseOptionDesc = null;
    public UILabel                              m_LabelRandomOptionDesc = null;
    public UILabel                              m_LabelSocketOptionDesc = null;
    public UILabel                              m_LabelGradeName = null;
    public UILabel                              m_LabelUpgradeName = null;
    public UILabel                              m_LabelWarPowerName = null;
    public UILabel                              m_LabelBaseOptionName1 = null;
    public UILabel                              m_LabelBaseOptionName2 = null;
    public UILabel                              m_LabelBaseOptionName3 = null;
    public UILabel                              m_LabelRandomOptionName1 = null;
    public UILabel                              m_LabelRandomOptionName2 = null;
    public UILabel                              m_LabelRandomOptionName3 = null;

    public UILabel                              m_LabelGradeValue = null;
    public UILabel                              m_LabelUpgradeValue = null;
    public UILabel                              m_LabelWarPowerValue = null;
    public UILabel                              m_LabelBaseOptionValue1 = null;
    public UILabel                              m_LabelBaseOptionValue2 = null;
    public UILabel                              m_LabelBaseOptionValue3 = null;
    public UILabel                              m_LabelRandomOptionValue1 = null;
    public UILabel                              m_LabelRandomOptionValue2 = null;
    public UILabel                              m_LabelRandomOptionValue3 = null;
    public UILabel                              m_LabelConfirm = null;

    /// <summary>
    /// Texture for the item's own icon; m_BackgroundIcon gets the grade-dependent background.
    /// </summary>
    public UITexture                            m_ItemIcon = null;
    public UITexture                            m_BackgroundIcon = null;

    /// <summary>
    /// Item being shown; set by SetSelectRegistrationPopup and read by the setters below, most of
    /// which assume it is not null.
    /// </summary>
    public PelveBex.EvilOfDarkness.Data.ItemInfo              m_itemInfo = null;

    /// <summary>
    /// Grade markers in display order; SetItemGrade activates the first N, where N is the grade's
    /// integer value, so the list needs at least as many entries as the highest grade value.
    /// </summary>
    public List<GameObject>                     m_GradeList = null;
    /// <summary>
    /// Socket slots in order; slot i displays socket option i, so the list must be at least as long
    /// as the item's socket option list.
    /// </summary>
    public List<EodUIRuneStoneSocketSlot>       m_RuneStoneSocketSlotList = null;

    //---------------------------------------------------------------------//
    //	Unity function.
    //---------------------------------------------------------------------//
    //  Awake.
    //---------------------------------------------------------------------//
    void Awake( )
    {

    } // Awake( )


    //---------------------------------------------------------------------//
    //  Start.
    //---------------------------------------------------------------------//
    void Start( )
    {

    } // Start( )


    //---------------------------------------------------------------------//
    //  Update.
    //---------------------------------------------------------------------//
    void Update( )
    {
    } // Update( )
    //---------------------------------------------------------------------//
    //  Function.
    //---------------------------------------------------------------------//
    //  Initialize.
    //---------------------------------------------------------------------//
    public void Initialize( )
    {
        // Only the captions are reset here; SetSelectRegistrationPopup applies the item data
        // afterwards.
        InitializeText();
    } // Initialize( )
    //---------------------------------------------------------------------//
    //  InitializeText.
    //---------------------------------------------------------------------//
    void InitializeText()
    {
        // Blanks the labels this method manages; the war power name stays empty, and the war power
        // value is written by SetWarPower.
        m_LabelWarPowerValue.text                       = String.Empty;
        m_LabelBaseOptionDesc.text                      = String.Empty;
        m_LabelRandomOptionDesc.text                    = String.Empty;
        m_LabelSocketOptionDesc.text                    = String.Empty;
        m_LabelGradeName.text                           = String.Empty;
        m_LabelUpgradeName.text                         = String.Empty;
        m_LabelWarPowerName.text                        = String.Empty;

        m_LabelBaseOptionDesc.text                      = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5065 );     // [010e4d] 기본 옵션
        m_LabelRandomOptionDesc.text                    = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5066 );     // [010e4d] 추가 옵션
        m_LabelSocketOptionDesc.text                    = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 5067 );     // [010e4d] 추가 소켓

        // Grade and upgrade captions are filled here, and their values by UpdateItemGrade and
        // SetItemUpgrade.
        m_LabelGradeName.text                           = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21094 );    // [010e4d] 등급 : 
        m_LabelUpgradeName.text                         = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21080 );    // 업 그 레 이 드.
    } // InitializeText( )

    //---------------------------------------------------------------------//
    //  SetSelectRegistrationPopup.
    //---------------------------------------------------------------------//
    public void SetSelectRegistrationPopup( PelveBex.EvilOfDarkness.Data.ItemInfo pitemInfo = null )
    {
        // Initialize runs even for a null item, so the captions are reset while item-specific
        // labels, icons and slots keep what they showed before.
        Initialize();

        m_itemInfo = pitemInfo;

        if( m_itemInfo != null )
        {
            // UpdateItemGrade sets the grade label's text and SetItemColor then sets its colour;
            // the other calls write separate widgets.
            UpdateBaseOption();
            SetSocketOption();
            UpdateItemGrade();
            SetItemColor();
            SetItemGrade();
            SetItmeName();
            SetItemImage();
            SetItemUpgrade();
        }
        else
        {

        }

    } // SetSelectRegistrationPopup( )

    //---------------------------------------------------------------------//
    //  UpdateBaseOption.
    //---------------------------------------------------------------------//
    void UpdateBaseOption()
    {
        // Only clears the three base option rows; no option names or values are written here.
        m_LabelBaseOptionName1.text = string.Empty;
        m_LabelBaseOptionName2.text = string.Empty;
        m_LabelBaseOptionName3.text = string.Empty;
        m_LabelBaseOptionValue1.text = string.Empty;
        m_LabelBaseOptionValue2.text = string.Empty;
        m_LabelBaseOptionValue3.text = string.Empty;
    } // UpdateBaseOption( )

    //---------------------------------------------------------------------//
    //  SetSocketOption.
    //---------------------------------------------------------------------//
    public void SetSocketOption()
    {
        // All slots are hidden first, so a slot left over from an earlier item with more sockets
        // does not stay visible.
        foreach( EodUIRuneStoneSocketSlot _Item in m_RuneStoneSocketSlotList )
        {
            NGUITools.SetActive(_Item.gameObject, false);
        }

        // With two socket option codes, slots 0 and 1 are shown, each given its index and the
        // item, and the rest stay hidden.
        for (int i = 0; i < m_itemInfo.SocketOptonCodeList.Count; i++)
        {
            NGUITools.SetActive( m_RuneStoneSocketSlotList[i].gameObject, true );
            m_RuneStoneSocketSlotList[i].SetRuneStoneSocketSlot( i, m_itemInfo );
        }
    }

    //---------------------------------------------------------------------//
    //  UpdateItemGrade.
    //---------------------------------------------------------------------//
    public void UpdateItemGrade()
    {
        m_LabelGradeValue.text = string.Empty;

        if ( m_itemInfo != null )
        {
            // Each of the six grades maps to its own text key; any other grade value leaves the
            // label empty.
            switch ( m_itemInfo.ItemGrade )
            {
                case eGrade.COMMON:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21065 ) );
                    break;
                }
                case eGrade.UNCOMMON:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21066 ) );
                    break;
                }
                case eGrade.RARE:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21067 ) );
                    break;
                }
                case eGrade.EPIC:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21068 ) );
                    break;
                }
                case eGrade.LEGENDARY:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21069 ) );
                    break;
                }
                case eGrade.MYSTIC:
                {
                    m_LabelGradeValue.text = string.Format( "{0}", EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( 21070 ) );
                    break;
                }
            }
        }
    } // UpdateItemGrade( )

    void SetItemColor()
    {
        // Grades map in order to ItemGradeColor entries 0 to 5, so EPIC uses entry 3, and alpha is
        // forced to 1 whatever the stored colour holds. Any other grade falls back to entry 0, the
        // COMMON colour.
        switch ( m_itemInfo.ItemGrade )
        {
            case eGrade.COMMON:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1.0f );
                break;
            }
            case eGrade.UNCOMMON:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[1].r, EodDataManager.Get.ItemGradeColor[1].g, EodDataManager.Get.ItemGradeColor[1].b, 1.0f );
                break;

            }
            case eGrade.RARE:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[2].r, EodDataManager.Get.ItemGradeColor[2].g, EodDataManager.Get.ItemGradeColor[2].b, 1.0f );
                break;
            }
            case eGrade.EPIC:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[3].r, EodDataManager.Get.ItemGradeColor[3].g, EodDataManager.Get.ItemGradeColor[3].b, 1.0f );
                break;
            }
            case eGrade.LEGENDARY:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[4].r, EodDataManager.Get.ItemGradeColor[4].g, EodDataManager.Get.ItemGradeColor[4].b, 1.0f );
                break;
            }
            case eGrade.MYSTIC:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[5].r, EodDataManager.Get.ItemGradeColor[5].g, EodDataManager.Get.ItemGradeColor[5].b, 1.0f );
                break;
            }
            default:
            {
                m_LabelGradeValue.color = new Color( EodDataManager.Get.ItemGradeColor[0].r, EodDataManager.Get.ItemGradeColor[0].g, EodDataManager.Get.ItemGradeColor[0].b, 1.0f );
                break;
            }
        }
    }

    //---------------------------------------------------------------------//
    //  SetItemGrade.
    //---------------------------------------------------------------------//
    void SetItemGrade()
    {
        // Every marker is turned off first, so showing a lower grade after a higher one leaves
        // fewer markers lit.
        foreach( GameObject Object in m_GradeList )
        {
            NGUITools.SetActive( Object, false );
        }

        if( m_itemInfo != null )
        {
            // A grade whose integer value is 3 activates m_GradeList[0] to m_GradeList[2]; a value
            // of 0 or less activates none.
            if( (int)m_itemInfo.ItemGrade > 0 )
            {
                for( int i=0; i<(int)m_itemInfo.ItemGrade; i++ )
                {
                    NGUITools.SetActive( m_GradeList[i], true );
                }
            }
        }
        else
        {

        }
    } // SetItemGrade( )


    //---------------------------------------------------------------------//
    //  SetWarPower.
    //---------------------------------------------------------------------//
    void SetWarPower( )
    {
        // Writes the fixed text 100 after blanking the label.
        m_LabelWarPowerValue.text = string.Empty;
        m_LabelWarPowerValue.text = "100";
    } // SetWarPower( )


    //---------------------------------------------------------------------//
    //  SetItmeName.
    //---------------------------------------------------------------------//
    void SetItmeName( )
    {
        // The item row is looked up by GeneralTypeCode cast to int and the name comes from the
        // row's text key; an unknown code gives an empty name.
        PelveBex.EvilOfDarkness.GameDatascript.Item rowItem = EodGameDatascriptManager.Get.ItemTable.GetData( (int)m_itemInfo.GeneralTypeCode );
        if( rowItem != null )
        {
            m_LabelItemName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage( rowItem.nameTextKey );
        }
        else
        {
            m_LabelItemName.text = string.Empty;
        }
    } // SetItmeName( )



    //---------------------------------------------------------------------//
    //  SetItemImage.
    //---------------------------------------------------------------------//
    void SetItemImage()
    {
        string filePath = string.Empty;

        // The background name depends only on the grade and is loaded from under Image/.
        filePath = BackgroundGradeName.GetBackgroundGradeName( m_itemInfo.ItemGrade );

        PelveBex.EvilOfDarkness.GameDatascript.Item rowItem = EodGameDatascriptManager.Get.ItemTable.GetData( (int)m_itemInfo.GeneralTypeCode );
        if( rowItem != null )
        {
            // The icon is found through the item row's icon image code; if either row is missing,
            // neither the icon nor the background changes.
            PelveBex.EvilOfDarkness.GameDatascript.Image rowImage = EodGameDatascriptManager.Get.ImageTable.GetData( rowItem.iconImageCode );
            if( rowImage != null )
            {
                // Path and file name are joined with no separator, so the stored path must end
                // with one.
                SetItemImage( false, rowImage.filePath + rowImage.fileName );
                SetItemImage( true, "Image/" + filePath );
            }
            else
            {

            }
        }
        else
        {

        }
    } // SetItemImage( )

    //---------------------------------------------------------------------//
    //  SetItemImage( )
    //---------------------------------------------------------------------//
    void SetItemImage( bool backgroundCheck, string filePathName )
    {
        Texture resTexture = null;

        // A background name passed as Image/ plus that name becomes GameData/Image/ plus that name
        // before loading.
        string filePath = string.Format("GameData/{0}", filePathName );

        resTexture = EodResourceManager.Get.LoadTexture( filePath );

        // A failed load leaves the current texture in place instead of clearing it.
        if( resTexture == null )
            return;

        if( backgroundCheck == true )
        {
            m_BackgroundIcon.mainTexture = resTexture;
        }
        else
        {
            m_ItemIcon.mainTexture = resTexture;
        }
    } // SetItemImage( )


    //---------------------------------------------------------------------//
    //  SetItemUpgrade.
    //---------------------------------------------------------------------//
    public void SetItemUpgrade()
    {
        m_LabelUpgradeValue.text = string.Empty;

        // Positive levels get a plus sign, so 5 shows as +5; zero shows as 0, and any other value
        // appears exactly as ToString formats it.
        if ((int)m_itemInfo.EnhanceLevel > 0)
        {
            m_LabelUpgradeValue.text = string.Format("+{0}", m_itemInfo.EnhanceLevel);
        }
        else
        {
            m_LabelUpgradeValue.text = m_itemInfo.EnhanceLevel.ToString();
        }
    } // SetItemUpgrade( )


    //---------------------------------------------------------------------//
    //  OnClose.
    //---------------------------------------------------------------------//
    public void OnClose()
    {
        // Leaves the UI state entered by the upgrade panel's CreateItemUpgradeSuccessFinalFX.
        EodStateManager.Get.OutState();
    } // OnClose( )

    //---------------------------------------------------------------------//
    //  OnClickItemUpgradePopupClose.
    //---------------------------------------------------------------------//
    public void OnClickItemUpgradePopupClose()
    {
        // Destroys the whole popup object; unlike OnClose, this handler does not call OutState.
        Destroy( gameObject );
    } // OnClickItemUpgradePopupClose( )
    
} // EodUIItemUpgradeResult
