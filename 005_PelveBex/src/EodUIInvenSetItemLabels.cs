/*
 * Shows the name of an item's set and its 2-, 3- and 5-piece bonus lines, then colors each line
 * green when active, grey when inactive, or pulsing between the two when equipping the shown item
 * would activate it. SetEodUIInvenSetItemLabels stores the item and character and runs the text
 * pass before the color pass. The color pass counts the character's equipped items in the same set
 * group. For an item already worn, or one whose slot holds a piece of the same set, it paints the
 * current count; otherwise it previews the count with this item added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Data;
using Define = PelveBex.EvilOfDarkness.Protocol.Common.Define;
using PelveBex.EvilOfDarkness.Define;

public sealed class EodUIInvenSetItemLabels : MonoBehaviour
{ 
    public UILabel                      m_LabelTitleName                    = null;                         // 타이틀 이름
    public UILabel                      m_LabelTwoSetEffect                 = null;                         // 2세트 효과
    public UILabel                      m_LabelThreeSetEffect               = null;                         // 3세트 효과
    public UILabel                      m_LabelFiveSetEffect                = null;                         // 5세트 효과
    
    private ItemInfo                    m_ItemInfo                          = null;                         // 아이템 정보
    private CharacterInfo               m_CharacterInfo                     = null;                         // 캐릭터 정보             
           
    /// <summary>
    /// Grey marks an inactive bonus and green an active one; the pulse tween runs between these two
    /// colors.
    /// </summary>
    private Color grey                                                      = new Color(153 / 255.0f, 153 / 255.0f, 153 / 255.0f, 1.0f);
    private Color green                                                     = new Color(  0 / 255.0f, 255 / 255.0f,   0 / 255.0f, 1.0f);
    private Color yellow                                                    = new Color(255 / 255.0f, 255 / 255.0f,   0 / 255.0f, 1.0f);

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
    /// A null item leaves every label unchanged. For a non-null item, characterInfo is read without
    /// a check by the color pass, so it must be non-null too.
    /// </summary>
    public void SetEodUIInvenSetItemLabels(ItemInfo itemInfo, CharacterInfo characterInfo)
    {
        m_ItemInfo      = itemInfo;
        m_CharacterInfo = characterInfo;

        if (itemInfo != null)
        {
            SetItemSetEffectAbility();
            SetItemSetEffectColor();
        }
        else
        { }
    }


    private void SetItemSetEffectAbility()                                                                           // 아이템 세트 이펙트 능력치 설정
    {
        // If the item has no table entry, the labels keep their earlier text; if its set group has
        // no set entry, all four labels are cleared.
        var item  = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);
        if (item != null)
        {
            var itemSetEffect = EodGameDatascriptManager.Get.ItemSetTable.GetData(item.setGroupId);
            if (itemSetEffect != null)                                                                                // 세트 이펙트 성공적으로 반환시
            {
                m_LabelTitleName.text = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(itemSetEffect.nameTextKey);

                // 1. ★ 2세트 
                var option1 = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(itemSetEffect.optionDivision1);
                if (option1 != null)
                {
                    string optionName   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(option1.optionTextCode);
                    // Percentage options use at most one decimal and a " %" suffix; other options
                    // are whole numbers with thousands separators, and an option whose initial
                    // contains "Adjust" gets a "+ " prefix. So a percentage 12.5 with Adjust gives
                    // "+ 12.5 %", a percentage 12.0 gives "12 %", and a flat 1500 without Adjust
                    // gives "1,500".
                    bool checkOption    = (option1.optionDataType == eOptionDataType.Percentage) ? true : false;

                    string value        = string.Format("{0}{1}{2}",
                                                        option1.optionInitial.Contains("Adjust") ? "+ " : string.Empty,       // 보정인 부분인지 (option Name으로 체크)
                                                        (checkOption == true) ? itemSetEffect.optionValue1.ToString("0.#") : itemSetEffect.optionValue1.ToString("#,##0"),      // 퍼센트인 부분인가?
                                                        (checkOption == true) ? " %" : string.Empty);

                    m_LabelTwoSetEffect.text = string.Format("2세트 : {0} {1}", optionName, value);                                      // 2세트 : *** 올려주는 ***능력치명
                }
                else
                {
                    // A missing option clears its line, so a set with fewer bonuses shows blank
                    // lines.
                    m_LabelTwoSetEffect.text = string.Empty;
                }

                // 2. ★ 3세트 효과
                var option2 = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(itemSetEffect.optionDivision2);
                // Same formatting as the 2-piece line, using the second division and value.
                if (option2 != null)
                {
                    string optionName   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(option2.optionTextCode);
                    bool checkOption    = (option2.optionDataType == eOptionDataType.Percentage) ? true : false;

                    string value        = string.Format("{0}{1}{2}",
                                                        option2.optionInitial.Contains("Adjust") ? "+ " : string.Empty,      // 보정인 부분인지 (option Name으로 체크)
                                                        (checkOption == true) ? itemSetEffect.optionValue2.ToString("0.#") : itemSetEffect.optionValue2.ToString("#,##0"),      // 퍼센트인 부분인가?
                                                        (checkOption == true) ? " %" : string.Empty);

                    m_LabelThreeSetEffect.text = string.Format("3세트 : {0} {1}", optionName, value);                                     // 3세트 : *** 올려주는 ***능력치명                                       
                }
                else
                {
                    m_LabelThreeSetEffect.text = string.Empty;
                }

                // 3. ★ 5세트 효과
                var option3 = EodGameDatascriptManager.Get.OptionParameterTable.GetDataByDivision(itemSetEffect.optionDivision3);
                // Same formatting again, using the third division and value for the 5-piece line.
                if (option3 != null)
                {
                    string optionName   = EodGameDatascriptManager.Get.TextDataTable.GetTextByCurrentLanguage(option3.optionTextCode);
                    bool checkOption    = (option3.optionDataType == eOptionDataType.Percentage) ? true : false;

                    string value        = string.Format("{0}{1}{2}", 
                                                        option3.optionInitial.Contains("Adjust") ? "+ " : string.Empty,                                           // 보정인 부분인지 (option Name으로 체크)
                                                        (checkOption == true) ? itemSetEffect.optionValue3.ToString("0.#") : itemSetEffect.optionValue3.ToString("#,##0"),       // 퍼센트인 부분인가?
                                                        (checkOption == true) ? " %" : string.Empty);

                    m_LabelFiveSetEffect.text = string.Format("5세트 : {0} {1}", optionName, value);                           // 5세트 : *** 올려주는 ***능력치명
                }
                else
                {
                    m_LabelFiveSetEffect.text = string.Empty;
                }
            }
            else                                                                                                     // 세트 이펙트 텍스트 버그시
            {
                m_LabelTitleName.text       = string.Empty;
                m_LabelTwoSetEffect.text    = string.Empty;
                m_LabelThreeSetEffect.text  = string.Empty;
                m_LabelFiveSetEffect.text   = string.Empty;
            }
        }
        else
        { }
    }

    private void SetItemSetEffectColor()                                                                            // 아이템 세트 이펙트 컬러 설정
    {       
        // Pulses left from an earlier item are stopped first; once disabled, a tween no longer
        // overwrites the colors the paint methods set below.
        StopLabelTweenColor(m_LabelTwoSetEffect);
        StopLabelTweenColor(m_LabelThreeSetEffect);
        StopLabelTweenColor(m_LabelFiveSetEffect);
        // For an item that is already worn, the colors show what is active now.
        var equippedItem = m_CharacterInfo.FindEquipItem(m_ItemInfo.ID);                                                        // 1. 현재 장착 여부 확인 체크용
        if (equippedItem != null)                                                                                               // 1-1. 장착 아이템임
        {
            var itemData     = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);       

            if (itemData == null)
                return;

            int setGroupID   = itemData.setGroupId;
            SetBasicPaintColor(setGroupID);
        }
        else
        {
            var itemData     = EodGameDatascriptManager.Get.ItemTable.GetData((int)m_ItemInfo.GeneralTypeCode);                    // 1. 현재 착용되어 있지 않음
            if (itemData == null)
                return;
                        
            // Finds the equipped item in the rack that occupies the same EquipType slot as the
            // shown item.
            var equipItem    = m_CharacterInfo.ItemRack.Find
                                (findItem => findItem.IsEquipCheck == true 
                                && findItem.EquipType == m_ItemInfo.EquipType);

            if (equipItem != null)                                                                                               // 1-2. 착용되어있는 장비가 플레이어 랙에 있을 때
            {
                var equipItemData = EodGameDatascriptManager.Get.ItemTable.GetData((int)equipItem.GeneralTypeCode);           

                // The ItemTable lookup for the worn item is not null-checked.
                if (equipItemData.setGroupId == itemData.setGroupId)
                {                    
                    // The slot already holds a piece of the same set, so swapping would not change
                    // the set count and the current state is painted.
                    SetBasicPaintColor(itemData.setGroupId);
                }
                else
                {                   
                    // The slot holds a piece of a different set, so swapping would add one piece
                    // of this set and the preview coloring is used.
                    SetSpecialPaintColor(itemData.setGroupId);
                }
            }
            else                                                                                                                 // 1-3. 플레이어 랙이 비어있을 때
            {               
                // The slot is empty, so equipping would also add one piece and the preview
                // applies.
                SetSpecialPaintColor(itemData.setGroupId);
            }
        }
    }

    private void SetItemSetEffectColor(int setGroupID)                                                              //  아이템 인벤토리 재설정 에서 사용되는 부분.
    {
        SetBasicPaintColor(setGroupID);
    }

    private void SetBasicPaintColor(int setGroupID)                                                                 // 가본적으로 세트 효과 칼라 설정
    {
        // Counts the equipped items whose ItemTable entry has the given set group; each lookup
        // result is used directly, so every equipped item needs a table entry.
        List<ItemInfo> equippedItems = m_CharacterInfo.GetEquipItems();

        int setGroupCount = 0;
        foreach (ItemInfo item in equippedItems)
        {
            if (EodGameDatascriptManager.Get.ItemTable.GetData((int)item.GeneralTypeCode).setGroupId == setGroupID)
            {
                setGroupCount++;
            }
        }

        // For example, 3 equipped pieces turn the 2- and 3-piece lines green and leave the 5-piece
        // line grey; any count outside 2 to 5, including 0 and 1, greys all three.
        switch (setGroupCount) 
        {
            case 2:
            {
                m_LabelTwoSetEffect.color    = green;
                m_LabelThreeSetEffect.color  = grey;
                m_LabelFiveSetEffect.color   = grey;
            }
            break;
            case 3:
            case 4:
            {
                m_LabelTwoSetEffect.color    = green;
                m_LabelThreeSetEffect.color  = green;
                m_LabelFiveSetEffect.color   = grey;
            }
            break;
            case 5:
            {
                m_LabelTwoSetEffect.color    = green;
                m_LabelThreeSetEffect.color  = green;
                m_LabelFiveSetEffect.color   = green;
            }
            break;

            default:
            {
                m_LabelTwoSetEffect.color    = grey;
                m_LabelThreeSetEffect.color  = grey;
                m_LabelFiveSetEffect.color   = grey;
            }
            break;
        }
    }

    private void SetSpecialPaintColor(int setGroupID)                                                               // 특수하게 세트 효과 칼라 설정
    {
        // Uses the same count as SetBasicPaintColor, but each case previews the total after the
        // shown item is added.
        List<ItemInfo> equippedItems = m_CharacterInfo.GetEquipItems();

        int setGroupCount = 0;
        foreach (ItemInfo item in equippedItems)
        {
            if (EodGameDatascriptManager.Get.ItemTable.GetData((int)item.GeneralTypeCode).setGroupId == setGroupID)
            {
                setGroupCount++;           
            }
        }

        // With 1 piece worn, equipping makes 2, so the 2-piece line pulses; with 2 worn the
        // 3-piece line pulses, and with 4 worn the 5-piece line pulses. With 3 worn the new total
        // is 4, which reaches no new tier, so nothing pulses. A count of 0, or 5 and above, greys
        // all three lines.
        switch (setGroupCount)
        {
            case 1:                                                                                                 // 장착하지 않은 케이스
            {
                SetLabelTweenColor(m_LabelTwoSetEffect);
                m_LabelThreeSetEffect.color     = grey;
                m_LabelFiveSetEffect.color      = grey;
            }
            break;

            case 2:
            {
                m_LabelTwoSetEffect.color       = green;
                SetLabelTweenColor(m_LabelThreeSetEffect);
                m_LabelFiveSetEffect.color      = grey;
            }
            break;

            case 3:
            {
                m_LabelTwoSetEffect.color       = green;
                m_LabelThreeSetEffect.color     = green;
                m_LabelFiveSetEffect.color      = grey;
            }
            break;

            case 4:                                                                                                 // 장착한 케이스
            {
                m_LabelTwoSetEffect.color        = green;
                m_LabelThreeSetEffect.color      = green;

                SetLabelTweenColor(m_LabelFiveSetEffect);
            } 
            break;

            default:
            {
                m_LabelTwoSetEffect.color    = grey;
                m_LabelThreeSetEffect.color  = grey;
                m_LabelFiveSetEffect.color   = grey;
            }
            break;
        }     
    }

    private void SetLabelTweenColor(UILabel label)                                                        // NGUI 라벨 Alpha 효과
    {
        // Grey is set first so the tween starts from grey.
        label.color = grey;

        TweenColor tc = TweenColor.Begin(label.gameObject, 0.5f, green);
        // PingPong runs back and forth between grey and green, each leg taking 0.5 seconds, until
        // StopLabelTweenColor disables it.
        tc.style      = UITweener.Style.PingPong;
    }

    private void StopLabelTweenColor(UILabel label)
    {
        // Only disables the component; the label keeps its current color until a paint method sets
        // a new one.
        TweenColor tc = label.GetComponent<TweenColor>();
        if (tc != null)
            tc.enabled = false;
    }
}
