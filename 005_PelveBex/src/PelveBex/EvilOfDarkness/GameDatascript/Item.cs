/*
 * Holds one item table record of fifty-two values: ids and text keys, class, grade and equip
 * rules, upgrade, stack, sale and consume settings, option and group links, and icon and model
 * codes. Most numeric values (ints, two longs and one float) are kept twice: as a plain private
 * field and as the result of DataPacking.Packing on it. Setters write both, and getters pass both
 * to DataPacking.IsHacking before returning the plain value, calling
 * EodGameManager.Get.HackingQuitApplication when the check is true. Bools, enums and the int list
 * are stored once and read without any check. No property reads or sets another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class Item
	{
		/// <summary>
		/// count of member variables
		/// </summary>
		public const int MemberCount = 52;

/// <summary>
/// Every checked property in this class uses this _Original/_Packing pair. Within the class, the
/// two fields are written only together, in the setter. A direct assignment to just one of them
/// would leave a pair that the getter's check compares out of step.
/// </summary>
private int generalTypeCode_Original;
private int generalTypeCode_Packing;

public int generalTypeCode
{
    get
    {
        // Every read of a checked property repeats this IsHacking call. Reading the same property
        // in a loop runs the check each time. Copying it to a local once avoids the repeat, but
        // the later uses of that copy are then not checked.
        if (DataPacking.IsHacking(this.generalTypeCode_Original, this.generalTypeCode_Packing))
        {
            // string.Empty is the argument on every path in these classes. If the call returns,
            // the stored value is still returned below.
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.generalTypeCode_Original;
    }
    
    set
    {
        // Worked trace: generalTypeCode = 1001 first stores 1001, then stores
        // DataPacking.Packing(1001), computed from the field just written. The next get therefore
        // hands (1001, Packing(1001)) to IsHacking.
        this.generalTypeCode_Original = value;
        this.generalTypeCode_Packing = DataPacking.Packing(this.generalTypeCode_Original);
    }
}

private int nameTextKey_Original;
private int nameTextKey_Packing;

public int nameTextKey
{
    get
    {
        if (DataPacking.IsHacking(this.nameTextKey_Original, this.nameTextKey_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.nameTextKey_Original;
    }
    
    set
    {
        this.nameTextKey_Original = value;
        this.nameTextKey_Packing = DataPacking.Packing(this.nameTextKey_Original);
    }
}

private int descriptionTextCode_Original;
private int descriptionTextCode_Packing;

public int descriptionTextCode
{
    get
    {
        if (DataPacking.IsHacking(this.descriptionTextCode_Original, this.descriptionTextCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.descriptionTextCode_Original;
    }
    
    set
    {
        this.descriptionTextCode_Original = value;
        this.descriptionTextCode_Packing = DataPacking.Packing(this.descriptionTextCode_Original);
    }
}

/// <summary>
/// equipable is a plain bool with no packed partner, so unlike the ints it is returned with no
/// IsHacking check.
/// </summary>
private bool equipable_Original;

public bool equipable
{
    get
    {
        return this.equipable_Original;
    }
    
    set
    {
        this.equipable_Original = value;
    }
}

/// <summary>
/// requiredClass is an enum stored once and never checked. needClass below is a separate checked
/// int, and nothing in this class keeps the two in agreement.
/// </summary>
private PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass_Original;

public PelveBex.EvilOfDarkness.Define.Character.eClass requiredClass
{
    get
    {
        return this.requiredClass_Original;
    }
    
    set
    {
        this.requiredClass_Original = value;
    }
}

private eSetItemType itemSetType_Original;

public eSetItemType itemSetType
{
    get
    {
        return this.itemSetType_Original;
    }
    
    set
    {
        this.itemSetType_Original = value;
    }
}

/// <summary>
/// itemEnable is an int, not a bool, so it goes through the packed-copy path like the other ints.
/// The setter accepts any int.
/// </summary>
private int itemEnable_Original;
private int itemEnable_Packing;

public int itemEnable
{
    get
    {
        if (DataPacking.IsHacking(this.itemEnable_Original, this.itemEnable_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemEnable_Original;
    }
    
    set
    {
        this.itemEnable_Original = value;
        this.itemEnable_Packing = DataPacking.Packing(this.itemEnable_Original);
    }
}

private int needClass_Original;
private int needClass_Packing;

public int needClass
{
    get
    {
        if (DataPacking.IsHacking(this.needClass_Original, this.needClass_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.needClass_Original;
    }
    
    set
    {
        this.needClass_Original = value;
        this.needClass_Packing = DataPacking.Packing(this.needClass_Original);
    }
}

/// <summary>
/// itemGrade, a checked int, and grade, an unchecked enum, are independent fields. Setting one
/// leaves the other unchanged.
/// </summary>
private int itemGrade_Original;
private int itemGrade_Packing;

public int itemGrade
{
    get
    {
        if (DataPacking.IsHacking(this.itemGrade_Original, this.itemGrade_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemGrade_Original;
    }
    
    set
    {
        this.itemGrade_Original = value;
        this.itemGrade_Packing = DataPacking.Packing(this.itemGrade_Original);
    }
}

/// <summary>
/// The type is fully qualified because, inside this class, the bare name Item refers to this class
/// itself rather than to the Define.Item namespace or type.
/// </summary>
private PelveBex.EvilOfDarkness.Define.Item.eGrade grade_Original;

public PelveBex.EvilOfDarkness.Define.Item.eGrade grade
{
    get
    {
        return this.grade_Original;
    }
    
    set
    {
        this.grade_Original = value;
    }
}

private int itemGroup_Original;
private int itemGroup_Packing;

public int itemGroup
{
    get
    {
        if (DataPacking.IsHacking(this.itemGroup_Original, this.itemGroup_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemGroup_Original;
    }
    
    set
    {
        this.itemGroup_Original = value;
        this.itemGroup_Packing = DataPacking.Packing(this.itemGroup_Original);
    }
}

/// <summary>
/// itemDivision uses TableEnum.eItemDivision. Like the other enum properties here, it is stored
/// once and its getter does no check.
/// </summary>
private TableEnum.eItemDivision itemDivision_Original;

public TableEnum.eItemDivision itemDivision
{
    get
    {
        return this.itemDivision_Original;
    }
    
    set
    {
        this.itemDivision_Original = value;
    }
}

private int weaponType_Original;
private int weaponType_Packing;

public int weaponType
{
    get
    {
        if (DataPacking.IsHacking(this.weaponType_Original, this.weaponType_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.weaponType_Original;
    }
    
    set
    {
        this.weaponType_Original = value;
        this.weaponType_Packing = DataPacking.Packing(this.weaponType_Original);
    }
}

/// <summary>
/// equipType, an unchecked enum, and equipSlot, a checked int, are set separately. Neither setter
/// touches the other field.
/// </summary>
private eEquipType equipType_Original;

public eEquipType equipType
{
    get
    {
        return this.equipType_Original;
    }
    
    set
    {
        this.equipType_Original = value;
    }
}

private int equipSlot_Original;
private int equipSlot_Packing;

public int equipSlot
{
    get
    {
        if (DataPacking.IsHacking(this.equipSlot_Original, this.equipSlot_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.equipSlot_Original;
    }
    
    set
    {
        this.equipSlot_Original = value;
        this.equipSlot_Packing = DataPacking.Packing(this.equipSlot_Original);
    }
}

/// <summary>
/// decompositionState (bool) and decompositionCode (checked int) are stored separately. Nothing
/// here requires the code to be set only when the state is true.
/// </summary>
private bool decompositionState_Original;

public bool decompositionState
{
    get
    {
        return this.decompositionState_Original;
    }
    
    set
    {
        this.decompositionState_Original = value;
    }
}

private int decompositionCode_Original;
private int decompositionCode_Packing;

public int decompositionCode
{
    get
    {
        if (DataPacking.IsHacking(this.decompositionCode_Original, this.decompositionCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.decompositionCode_Original;
    }
    
    set
    {
        this.decompositionCode_Original = value;
        this.decompositionCode_Packing = DataPacking.Packing(this.decompositionCode_Original);
    }
}

/// <summary>
/// upgradeEnable and upgradeLimit take any int, including zero and negatives, and store it
/// unchanged. This class enforces no range or order between them.
/// </summary>
private int upgradeEnable_Original;
private int upgradeEnable_Packing;

public int upgradeEnable
{
    get
    {
        if (DataPacking.IsHacking(this.upgradeEnable_Original, this.upgradeEnable_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.upgradeEnable_Original;
    }
    
    set
    {
        this.upgradeEnable_Original = value;
        this.upgradeEnable_Packing = DataPacking.Packing(this.upgradeEnable_Original);
    }
}

private int upgradeLimit_Original;
private int upgradeLimit_Packing;

public int upgradeLimit
{
    get
    {
        if (DataPacking.IsHacking(this.upgradeLimit_Original, this.upgradeLimit_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.upgradeLimit_Original;
    }
    
    set
    {
        this.upgradeLimit_Original = value;
        this.upgradeLimit_Packing = DataPacking.Packing(this.upgradeLimit_Original);
    }
}

/// <summary>
/// requiredLevel is stored exactly as given. No comparison against a character's level is made in
/// this class.
/// </summary>
private int requiredLevel_Original;
private int requiredLevel_Packing;

public int requiredLevel
{
    get
    {
        if (DataPacking.IsHacking(this.requiredLevel_Original, this.requiredLevel_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.requiredLevel_Original;
    }
    
    set
    {
        this.requiredLevel_Original = value;
        this.requiredLevel_Packing = DataPacking.Packing(this.requiredLevel_Original);
    }
}

private int optionDivision_Original;
private int optionDivision_Packing;

public int optionDivision
{
    get
    {
        if (DataPacking.IsHacking(this.optionDivision_Original, this.optionDivision_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.optionDivision_Original;
    }
    
    set
    {
        this.optionDivision_Original = value;
        this.optionDivision_Packing = DataPacking.Packing(this.optionDivision_Original);
    }
}

/// <summary>
/// These four checked ints share one pattern. Each pair is checked on its own, so a failed check on
/// one property involves no other property.
/// </summary>
private int ibAttkPowConstant_Original;
private int ibAttkPowConstant_Packing;

public int ibAttkPowConstant
{
    get
    {
        if (DataPacking.IsHacking(this.ibAttkPowConstant_Original, this.ibAttkPowConstant_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.ibAttkPowConstant_Original;
    }
    
    set
    {
        this.ibAttkPowConstant_Original = value;
        this.ibAttkPowConstant_Packing = DataPacking.Packing(this.ibAttkPowConstant_Original);
    }
}

private int ibDfsPowConstant_Original;
private int ibDfsPowConstant_Packing;

public int ibDfsPowConstant
{
    get
    {
        if (DataPacking.IsHacking(this.ibDfsPowConstant_Original, this.ibDfsPowConstant_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.ibDfsPowConstant_Original;
    }
    
    set
    {
        this.ibDfsPowConstant_Original = value;
        this.ibDfsPowConstant_Packing = DataPacking.Packing(this.ibDfsPowConstant_Original);
    }
}

private int ibHpConstant_Original;
private int ibHpConstant_Packing;

public int ibHpConstant
{
    get
    {
        if (DataPacking.IsHacking(this.ibHpConstant_Original, this.ibHpConstant_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.ibHpConstant_Original;
    }
    
    set
    {
        this.ibHpConstant_Original = value;
        this.ibHpConstant_Packing = DataPacking.Packing(this.ibHpConstant_Original);
    }
}

private int ibStReg_Original;
private int ibStReg_Packing;

public int ibStReg
{
    get
    {
        if (DataPacking.IsHacking(this.ibStReg_Original, this.ibStReg_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.ibStReg_Original;
    }
    
    set
    {
        this.ibStReg_Original = value;
        this.ibStReg_Packing = DataPacking.Packing(this.ibStReg_Original);
    }
}

/// <summary>
/// itemValue and storeSalePrice are separate checked ints. storeSalePrice is not derived from
/// itemValue here.
/// </summary>
private int itemValue_Original;
private int itemValue_Packing;

public int itemValue
{
    get
    {
        if (DataPacking.IsHacking(this.itemValue_Original, this.itemValue_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemValue_Original;
    }
    
    set
    {
        this.itemValue_Original = value;
        this.itemValue_Packing = DataPacking.Packing(this.itemValue_Original);
    }
}

/// <summary>
/// targetInventoryType and enableToSell are enums stored once. enableToSell is of type
/// eEnableToSellType rather than bool, so callers compare it with enum members, not true or false.
/// </summary>
private TableEnum.eTargetInventoryType targetInventoryType_Original;

public TableEnum.eTargetInventoryType targetInventoryType
{
    get
    {
        return this.targetInventoryType_Original;
    }
    
    set
    {
        this.targetInventoryType_Original = value;
    }
}

private eEnableToSellType enableToSell_Original;

public eEnableToSellType enableToSell
{
    get
    {
        return this.enableToSell_Original;
    }
    
    set
    {
        this.enableToSell_Original = value;
    }
}

private int storeSalePrice_Original;
private int storeSalePrice_Packing;

public int storeSalePrice
{
    get
    {
        if (DataPacking.IsHacking(this.storeSalePrice_Original, this.storeSalePrice_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.storeSalePrice_Original;
    }
    
    set
    {
        this.storeSalePrice_Original = value;
        this.storeSalePrice_Packing = DataPacking.Packing(this.storeSalePrice_Original);
    }
}

/// <summary>
/// storable is a bool stored once and read without a check.
/// </summary>
private bool storable_Original;

public bool storable
{
    get
    {
        return this.storable_Original;
    }
    
    set
    {
        this.storable_Original = value;
    }
}

/// <summary>
/// stackType, an unchecked enum, sits beside three checked ints: stackLimitPerSlot,
/// possesionCountLimit and itemStack. The class does not relate them; for example, it does not cap
/// itemStack at stackLimitPerSlot.
/// </summary>
private eStackType stackType_Original;

public eStackType stackType
{
    get
    {
        return this.stackType_Original;
    }
    
    set
    {
        this.stackType_Original = value;
    }
}

private int stackLimitPerSlot_Original;
private int stackLimitPerSlot_Packing;

public int stackLimitPerSlot
{
    get
    {
        if (DataPacking.IsHacking(this.stackLimitPerSlot_Original, this.stackLimitPerSlot_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.stackLimitPerSlot_Original;
    }
    
    set
    {
        this.stackLimitPerSlot_Original = value;
        this.stackLimitPerSlot_Packing = DataPacking.Packing(this.stackLimitPerSlot_Original);
    }
}

private int possesionCountLimit_Original;
private int possesionCountLimit_Packing;

public int possesionCountLimit
{
    get
    {
        if (DataPacking.IsHacking(this.possesionCountLimit_Original, this.possesionCountLimit_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.possesionCountLimit_Original;
    }
    
    set
    {
        this.possesionCountLimit_Original = value;
        this.possesionCountLimit_Packing = DataPacking.Packing(this.possesionCountLimit_Original);
    }
}

private int itemStack_Original;
private int itemStack_Packing;

public int itemStack
{
    get
    {
        if (DataPacking.IsHacking(this.itemStack_Original, this.itemStack_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.itemStack_Original;
    }
    
    set
    {
        this.itemStack_Original = value;
        this.itemStack_Packing = DataPacking.Packing(this.itemStack_Original);
    }
}

/// <summary>
/// consumable (bool) and consumeUnit (checked int) are set independently, so a consumeUnit may be
/// stored while consumable is false.
/// </summary>
private bool consumable_Original;

public bool consumable
{
    get
    {
        return this.consumable_Original;
    }
    
    set
    {
        this.consumable_Original = value;
    }
}

private int consumeUnit_Original;
private int consumeUnit_Packing;

public int consumeUnit
{
    get
    {
        if (DataPacking.IsHacking(this.consumeUnit_Original, this.consumeUnit_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.consumeUnit_Original;
    }
    
    set
    {
        this.consumeUnit_Original = value;
        this.consumeUnit_Packing = DataPacking.Packing(this.consumeUnit_Original);
    }
}

/// <summary>
/// cooldownTime is the one float pair in this class. Its packed field is a float too, so Packing
/// and IsHacking are called with float arguments here.
/// </summary>
private float cooldownTime_Original;
private float cooldownTime_Packing;

public float cooldownTime
{
    get
    {
        if (DataPacking.IsHacking(this.cooldownTime_Original, this.cooldownTime_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.cooldownTime_Original;
    }
    
    set
    {
        this.cooldownTime_Original = value;
        this.cooldownTime_Packing = DataPacking.Packing(this.cooldownTime_Original);
    }
}

private int skillLinkId_Original;
private int skillLinkId_Packing;

public int skillLinkId
{
    get
    {
        if (DataPacking.IsHacking(this.skillLinkId_Original, this.skillLinkId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.skillLinkId_Original;
    }
    
    set
    {
        this.skillLinkId_Original = value;
        this.skillLinkId_Packing = DataPacking.Packing(this.skillLinkId_Original);
    }
}

/// <summary>
/// randomOptionGroup and fixedOptionGroup are the two long pairs, with long packed fields. The
/// other group ids, such as setGroupId and transGroupId, are ints.
/// </summary>
private long randomOptionGroup_Original;
private long randomOptionGroup_Packing;

public long randomOptionGroup
{
    get
    {
        if (DataPacking.IsHacking(this.randomOptionGroup_Original, this.randomOptionGroup_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.randomOptionGroup_Original;
    }
    
    set
    {
        this.randomOptionGroup_Original = value;
        this.randomOptionGroup_Packing = DataPacking.Packing(this.randomOptionGroup_Original);
    }
}

/// <summary>
/// randomOptionCount is a separate checked int. Nothing here ties it to randomOptionGroup or limits
/// it to a range.
/// </summary>
private int randomOptionCount_Original;
private int randomOptionCount_Packing;

public int randomOptionCount
{
    get
    {
        if (DataPacking.IsHacking(this.randomOptionCount_Original, this.randomOptionCount_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.randomOptionCount_Original;
    }
    
    set
    {
        this.randomOptionCount_Original = value;
        this.randomOptionCount_Packing = DataPacking.Packing(this.randomOptionCount_Original);
    }
}

private int setGroupId_Original;
private int setGroupId_Packing;

public int setGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.setGroupId_Original, this.setGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.setGroupId_Original;
    }
    
    set
    {
        this.setGroupId_Original = value;
        this.setGroupId_Packing = DataPacking.Packing(this.setGroupId_Original);
    }
}

private long fixedOptionGroup_Original;
private long fixedOptionGroup_Packing;

public long fixedOptionGroup
{
    get
    {
        if (DataPacking.IsHacking(this.fixedOptionGroup_Original, this.fixedOptionGroup_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.fixedOptionGroup_Original;
    }
    
    set
    {
        this.fixedOptionGroup_Original = value;
        this.fixedOptionGroup_Packing = DataPacking.Packing(this.fixedOptionGroup_Original);
    }
}

private int transGroupId_Original;
private int transGroupId_Packing;

public int transGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.transGroupId_Original, this.transGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.transGroupId_Original;
    }
    
    set
    {
        this.transGroupId_Original = value;
        this.transGroupId_Packing = DataPacking.Packing(this.transGroupId_Original);
    }
}

/// <summary>
/// socketCount accepts any int, zero or negative included, and stores it unchanged.
/// </summary>
private int socketCount_Original;
private int socketCount_Packing;

public int socketCount
{
    get
    {
        if (DataPacking.IsHacking(this.socketCount_Original, this.socketCount_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.socketCount_Original;
    }
    
    set
    {
        this.socketCount_Original = value;
        this.socketCount_Packing = DataPacking.Packing(this.socketCount_Original);
    }
}

/// <summary>
/// iconImageCode and partModelCode are checked like the rest, so reading them repeatedly, for
/// example once per frame, runs IsHacking on every read.
/// </summary>
private int iconImageCode_Original;
private int iconImageCode_Packing;

public int iconImageCode
{
    get
    {
        if (DataPacking.IsHacking(this.iconImageCode_Original, this.iconImageCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.iconImageCode_Original;
    }
    
    set
    {
        this.iconImageCode_Original = value;
        this.iconImageCode_Packing = DataPacking.Packing(this.iconImageCode_Original);
    }
}

private int partModelCode_Original;
private int partModelCode_Packing;

public int partModelCode
{
    get
    {
        if (DataPacking.IsHacking(this.partModelCode_Original, this.partModelCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.partModelCode_Original;
    }
    
    set
    {
        this.partModelCode_Original = value;
        this.partModelCode_Packing = DataPacking.Packing(this.partModelCode_Original);
    }
}

private int promotionItemCode_Original;
private int promotionItemCode_Packing;

public int promotionItemCode
{
    get
    {
        if (DataPacking.IsHacking(this.promotionItemCode_Original, this.promotionItemCode_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.promotionItemCode_Original;
    }
    
    set
    {
        this.promotionItemCode_Original = value;
        this.promotionItemCode_Packing = DataPacking.Packing(this.promotionItemCode_Original);
    }
}

private int fusionGroupId_Original;
private int fusionGroupId_Packing;

public int fusionGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.fusionGroupId_Original, this.fusionGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.fusionGroupId_Original;
    }
    
    set
    {
        this.fusionGroupId_Original = value;
        this.fusionGroupId_Packing = DataPacking.Packing(this.fusionGroupId_Original);
    }
}

private int runeOptionGroupId_Original;
private int runeOptionGroupId_Packing;

public int runeOptionGroupId
{
    get
    {
        if (DataPacking.IsHacking(this.runeOptionGroupId_Original, this.runeOptionGroupId_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.runeOptionGroupId_Original;
    }
    
    set
    {
        this.runeOptionGroupId_Original = value;
        this.runeOptionGroupId_Packing = DataPacking.Packing(this.runeOptionGroupId_Original);
    }
}

private int occupationItemSettingLv_Original;
private int occupationItemSettingLv_Packing;

public int occupationItemSettingLv
{
    get
    {
        if (DataPacking.IsHacking(this.occupationItemSettingLv_Original, this.occupationItemSettingLv_Packing))
        {
            EodGameManager.Get.HackingQuitApplication(string.Empty);
        }

        return this.occupationItemSettingLv_Original;
    }
    
    set
    {
        this.occupationItemSettingLv_Original = value;
        this.occupationItemSettingLv_Packing = DataPacking.Packing(this.occupationItemSettingLv_Original);
    }
}

/// <summary>
/// lorvitorItem is a bool stored once; its getter has no check.
/// </summary>
private bool lorvitorItem_Original;

public bool lorvitorItem
{
    get
    {
        return this.lorvitorItem_Original;
    }
    
    set
    {
        this.lorvitorItem_Original = value;
    }
}

/// <summary>
/// materialsGainRoot stores the list reference passed to the setter, and null is accepted. No copy
/// is made, so adding to or clearing that list elsewhere changes what this getter returns. The
/// getter has no check because the list has no packed copy.
/// </summary>
private List<int> materialsGainRoot_Original;

public List<int> materialsGainRoot
{
    get
    {
        return this.materialsGainRoot_Original;
    }
    
    set
    {
        this.materialsGainRoot_Original = value;
    }
}


	}
}
