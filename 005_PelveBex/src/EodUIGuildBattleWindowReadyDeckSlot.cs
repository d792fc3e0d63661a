/*
 * Displays one slot of the guild battle preparation deck. It shows a member's level, guardian
 * level, nickname and class icon, or an empty placeholder. A caller sets SlotID through Initialize
 * and then fills the slot with either a PlayerCache or a CharacterInfo. Only the PlayerCache path
 * stores the member for MemberData and resets the selection highlight. Clicks are forwarded
 * through onClickSlot with the slot itself, so one handler can serve many slots, and OnDestroy
 * drops the stored member and all subscribers.
 */
using UnityEngine;

using PelveBex.EvilOfDarkness.Protocol.Common.Data;
using PelveBex.EvilOfDarkness.Data;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;
using static PelveBex.EvilOfDarkness.Define.Character;
using Character = PelveBex.EvilOfDarkness.GameDatascript.Character;

/// <summary>
/// 길드전 준비 화면 덱 슬롯 클래스.
/// </summary>
public class EodUIGuildBattleWindowReadyDeckSlot : EodUIBase
{
    /*****************************************************************
     * public variable.
     *****************************************************************/
    public UILabel labelMemberLevel;
    
    public UILabel labelGDLevel;
    
    public UILabel labelNickName;
    
    public UISprite spriteThumbnail;

    public UISprite spriteNullImage;
    
    public UISprite spriteSelectedImage;

    /// <summary>
    /// Hidden from the inspector and assigned at runtime by Initialize.
    /// </summary>
    [HideInInspector]
    public int SlotID;

    public PlayerCache MemberData
    {
        get { return memberData; }
    }

    /*****************************************************************
     * private variable.
     *****************************************************************/
    private PelveBex.EvilOfDarkness.Protocol.Common.Data.PlayerCache memberData;

    /*****************************************************************
     * delegate, event.
     *****************************************************************/
    public event System.Action<EodUIGuildBattleWindowReadyDeckSlot> onClickSlot;

    /*****************************************************************
     * mono function
     *****************************************************************/
    // PUBLIC FUNCTION - MONO                                       ---

    void OnDestroy()
	{
        // Clearing the event detaches every subscriber from the destroyed slot.
        memberData = null;
        onClickSlot = null;
	}
	
	// PUBLIC FUNCTION - MONO                                       ---

    /*****************************************************************
     * public function
     *****************************************************************/
    // PUBLIC FUNCTION                                              ---
    public void Initialize(int SlotID)
    {
        this.SlotID = SlotID;
    }

    public void InitInformation(PlayerCache memberData)
    {
        // The highlight is reset before the null check, so even an emptied slot comes back
        // unselected.
        SetSelectedIcon(false);

        // Stored before the null check, so passing null also clears MemberData.
        this.memberData = memberData;

        if (memberData == null)
        {
            InitNullInfo();
            return;
        }

        PelveBex.EvilOfDarkness.GameDatascript.Character charData = null;

        // The local player's slot shows the level and class of the character being played. Any
        // other member shows the representative character's fields instead.
        if (memberData.userId == EodDataManager.Get.PlayerID)
        {
            labelMemberLevel.text = string.Format("Lv.{0}", memberData.characterLevel);
            // The sbyte class code is cast straight to eClass. If the table has no entry, charData
            // stays null and the thumbnail keeps its previous sprite name.
            charData = 
                EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(
                (PelveBex.EvilOfDarkness.Define.Character.eClass)memberData.characterClass
                );
        }
        else
        {
            labelMemberLevel.text = string.Format("Lv.{0}", memberData.representativeCharacterLevel);
            charData = 
                EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(
                (PelveBex.EvilOfDarkness.Define.Character.eClass)memberData.representativeCharacterClass
                );
        }

        labelGDLevel.text = string.Format("GD Lv.{0}", memberData.guardianLevel);
        labelNickName.text = memberData.nickname;
        spriteNullImage.cachedGameObject.SetActive(false);
        spriteThumbnail.cachedGameObject.SetActive(true);

        if (charData != null)
        {
            spriteThumbnail.spriteName = charData.iconImageName;
        }
    }

    /// <summary>
    /// Fills the slot from local character data. Unlike the PlayerCache overload, it neither resets
    /// the selection highlight nor changes MemberData, so a previously stored member remains.
    /// </summary>
    public void InitInformation(PelveBex.EvilOfDarkness.Data.CharacterInfo charaInfo)
    {
        if (charaInfo == null)
        {
            InitNullInfo();
            return;
        }

        labelMemberLevel.text = string.Format("Lv.{0}", charaInfo.Level);
        labelGDLevel.text = string.Format("GD Lv.{0}", charaInfo.GuardianLevel);
        labelNickName.text = charaInfo.Name;
        spriteNullImage.cachedGameObject.SetActive(false);
        spriteThumbnail.cachedGameObject.SetActive(true);

        Character charData = EodGameDatascriptManager.Get.CharacterTable.GetDataByClass(charaInfo.ClassType);
        if (charData != null)
        {
            spriteThumbnail.spriteName = charData.iconImageName;
        }
    }

    /// <summary>
    /// Blanks all three labels and swaps the thumbnail for the placeholder sprite. The thumbnail's
    /// sprite name itself is left untouched.
    /// </summary>
    private void InitNullInfo()
    {
        labelMemberLevel.text = string.Empty;
        labelGDLevel.text = string.Empty;
        labelNickName.text = string.Empty;
        spriteNullImage.cachedGameObject.SetActive(true);
        spriteThumbnail.cachedGameObject.SetActive(false);
    }

    public void SetSelectedIcon(bool _visible)
    {
        spriteSelectedImage.cachedGameObject.SetActive(_visible);
    }

    /// <summary>
    /// Overwrites the level label, so calling it after InitInformation replaces the Lv. text. For
    /// example, 12500 gives the fixed literal prefix followed by 12500.
    /// </summary>
    public void SetBattlePower(int BattlePower)
    {
        labelMemberLevel.text = string.Format("전투력{0}", BattlePower);
    }

    // PUBLIC FUNCTION                                              ---
    #region EVENT
    // EVENT                                                        ---
    public void OnClickSlot()
    {
        // With no subscribers the click does nothing.
        if (onClickSlot != null)
        {
            onClickSlot(this);
        }
    }
    // EVENT                                                        ---
    #endregion

	// PUBLIC FUNCTION                                              ---
}
