/*
 * Holds one draw product. It carries text and icon codes, a pull count, three enums for draw type,
 * display type and result type, a price with an eEquipType price kind, and a grade-group code plus
 * a bonus grade-group code. It also holds an extra reward item code and count, a free-draw delay
 * and cap, and a visibility flag. Thirteen integer members keep the plain-plus-packed pair checked
 * by DataPacking.IsHacking on every read. The four enums and isShopShow are unchecked.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// 뽑기 상품
    /// </summary>
    [Serializable]
    public sealed class ShopGacha
    {
        /// <summary>
        /// Eighteen counts the public properties: thirteen guarded ints, four plain enums and
        /// isShopShow.
        /// </summary>
        public const int MemberCount = 18;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        private int nameTextKey_Original;
        private int nameTextKey_Packing;
        
        private int descriptionTextCode_Original;
        private int descriptionTextCode_Packing;
 
        private int description2TextCode_Original;
        private int description2TextCode_Packing;
        private int iconImageCode_Original;
        private int iconImageCode_Packing;
 
        private int pullCount_Original;
        private int pullCount_Packing;
        private eGachaType gachaType_Original;
        
        private eShopGachaDisplayType shopGachaDisplayType_Original;

        private eShopGachaResultType shopGachaResultType_Original;
        
        private eEquipType priceType_Original;

        private int price_Original;
        private int price_Packing;
        
        private int gachaGradeGroupCode_Original;
        private int gachaGradeGroupCode_Packing;
        private int bonusGachaGradeGroupCode_Original;
        private int bonusGachaGradeGroupCode_Packing;

        private int addRewardItemCode_Original;
        private int addRewardItemCode_Packing;

        private int addRewardItemCount_Original;
        private int addRewardItemCount_Packing;

        private int freeGachaDelayTime_Original;
        private int freeGachaDelayTime_Packing;

        private int freeGachaMaxCount_Original;
        private int freeGachaMaxCount_Packing;

        private bool isShopShow_Original;
        
        /// <summary>
        /// All ints and twins start at 0 and all enums at their zero value; nothing is packed until
        /// a setter runs.
        /// </summary>
        public ShopGacha()
        {
                    }

public int generalTypeCode
{
    get
        {
        if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return generalTypeCode_Original;
    }
    set {
        generalTypeCode_Original = value;
	generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
    }
}

public int nameTextKey
{
    get
        {
        if (DataPacking.IsHacking(nameTextKey_Original, nameTextKey_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return nameTextKey_Original;
    }
    set {
        nameTextKey_Original = value;
	nameTextKey_Packing = DataPacking.Packing(nameTextKey_Original);
    }
}

public int descriptionTextCode
{
    get
        {
        if (DataPacking.IsHacking(descriptionTextCode_Original, descriptionTextCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return descriptionTextCode_Original;
    }
    set {
        descriptionTextCode_Original = value;
	descriptionTextCode_Packing = DataPacking.Packing(descriptionTextCode_Original);
    }
}

public int description2TextCode
{
    get
        {
        if (DataPacking.IsHacking(description2TextCode_Original, description2TextCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return description2TextCode_Original;
    }
    set {
        description2TextCode_Original = value;
	description2TextCode_Packing = DataPacking.Packing(description2TextCode_Original);
    }
}

public int iconImageCode
{
    get
        {
        if (DataPacking.IsHacking(iconImageCode_Original, iconImageCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return iconImageCode_Original;
    }
    set {
        iconImageCode_Original = value;
	iconImageCode_Packing = DataPacking.Packing(iconImageCode_Original);
    }
}

/// <summary>
/// Any int is accepted, including 0; the class does not compare it with price or other members.
/// </summary>
public int pullCount
{
    get
        {
        if (DataPacking.IsHacking(pullCount_Original, pullCount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return pullCount_Original;
    }
    set {
        pullCount_Original = value;
	pullCount_Packing = DataPacking.Packing(pullCount_Original);
    }
}

/// <summary>
/// This enum and the display and result enums below have no packed twin, so reads of them are never
/// checked.
/// </summary>
public eGachaType gachaType
{
get
    {
        return gachaType_Original;
    }
    set { gachaType_Original = value; }
}

public eShopGachaDisplayType shopGachaDisplayType
{
get
    {
        return shopGachaDisplayType_Original;
    }
    set { shopGachaDisplayType_Original = value; }
}

public eShopGachaResultType shopGachaResultType
{
get
    {
        return shopGachaResultType_Original;
    }
    set { shopGachaResultType_Original = value; }
}

/// <summary>
/// Read and written directly, like the three enums above.
/// </summary>
public eEquipType priceType
{
get
    {
        return priceType_Original;
    }
    set { priceType_Original = value; }
}

/// <summary>
/// The assignment precedes Packing so the twin is derived from the new price.
/// </summary>
public int price
{
    get
        {
        if (DataPacking.IsHacking(price_Original, price_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return price_Original;
    }
    set {
        price_Original = value;
	price_Packing = DataPacking.Packing(price_Original);
    }
}

/// <summary>
/// Shares its name with ShopGachaGradeGroup.gachaGradeGroupCode; nothing here checks that a group
/// with this code exists.
/// </summary>
public int gachaGradeGroupCode
{
    get
        {
        if (DataPacking.IsHacking(gachaGradeGroupCode_Original, gachaGradeGroupCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return gachaGradeGroupCode_Original;
    }
    set {
        gachaGradeGroupCode_Original = value;
	gachaGradeGroupCode_Packing = DataPacking.Packing(gachaGradeGroupCode_Original);
    }
}

/// <summary>
/// Held and checked independently of gachaGradeGroupCode; either may be 0 if never set.
/// </summary>
public int bonusGachaGradeGroupCode
{
    get
        {
        if (DataPacking.IsHacking(bonusGachaGradeGroupCode_Original, bonusGachaGradeGroupCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return bonusGachaGradeGroupCode_Original;
    }
    set {
        bonusGachaGradeGroupCode_Original = value;
	bonusGachaGradeGroupCode_Packing = DataPacking.Packing(bonusGachaGradeGroupCode_Original);
    }
}

/// <summary>
/// Guarded on its own, apart from addRewardItemCount; no check ties the count to the code.
/// </summary>
public int addRewardItemCode
{
    get
        {
        if (DataPacking.IsHacking(addRewardItemCode_Original, addRewardItemCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return addRewardItemCode_Original;
    }
    set {
        addRewardItemCode_Original = value;
	addRewardItemCode_Packing = DataPacking.Packing(addRewardItemCode_Original);
    }
}

public int addRewardItemCount
{
    get
        {
        if (DataPacking.IsHacking(addRewardItemCount_Original, addRewardItemCount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return addRewardItemCount_Original;
    }
    set {
        addRewardItemCount_Original = value;
	addRewardItemCount_Packing = DataPacking.Packing(addRewardItemCount_Original);
    }
}

/// <summary>
/// An int with no range check; together with freeGachaMaxCount it mirrors the same pair of members
/// in ShopAdmissionBuy.
/// </summary>
public int freeGachaDelayTime
{
    get
        {
        if (DataPacking.IsHacking(freeGachaDelayTime_Original, freeGachaDelayTime_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return freeGachaDelayTime_Original;
    }
    set {
        freeGachaDelayTime_Original = value;
	freeGachaDelayTime_Packing = DataPacking.Packing(freeGachaDelayTime_Original);
    }
}

public int freeGachaMaxCount
{
    get
        {
        if (DataPacking.IsHacking(freeGachaMaxCount_Original, freeGachaMaxCount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return freeGachaMaxCount_Original;
    }
    set {
        freeGachaMaxCount_Original = value;
	freeGachaMaxCount_Packing = DataPacking.Packing(freeGachaMaxCount_Original);
    }
}

/// <summary>
/// A plain flag, false on a new object until set.
/// </summary>
public bool isShopShow
{
get
    {
        return isShopShow_Original;
    }
    set { isShopShow_Original = value; }
}
    }
}
