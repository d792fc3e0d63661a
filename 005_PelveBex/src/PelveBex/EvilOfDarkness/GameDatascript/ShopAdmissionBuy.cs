/*
 * Holds one shop product: text and icon codes, a price with an eEquipType price kind, an exchange
 * type code and amount, a free-draw delay and cap, and a visibility flag. Ten integer members each
 * keep a plain field and a packed twin. Their setters write both fields; their getters run
 * DataPacking.IsHacking on the pair and call EodGameManager.Get.HackingQuitApplication on a true
 * result before returning the plain value. priceType and isShopShow are single fields with no
 * check, and nothing in the class relates one member to another.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// 보급 상자 상품
    /// </summary> 
    [Serializable]
    public sealed class ShopAdmissionBuy
    {
        /// <summary>
        /// Twelve counts the public properties: ten guarded ints plus priceType and isShopShow.
        /// </summary>
        public const int MemberCount = 12;

        /// <summary>
        /// Every guarded member is such a pair: the _Original field is what the getter returns, and
        /// the _Packing field holds DataPacking.Packing of it. Only the property setter writes
        /// both, which keeps them in step.
        /// </summary>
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

        /// <summary>
        /// An enum with no packed twin, so it is returned without any IsHacking check, unlike
        /// price.
        /// </summary>
        private eEquipType priceType_Original;

        private int price_Original;
        private int price_Packing;

        private int exchageTypeCode_Original;
        private int exchageTypeCode_Packing;

        private int exchageAmount_Original;
        private int exchageAmount_Packing;

        private int freeGachaDelayTime_Original;
        private int freeGachaDelayTime_Packing;

        private int freeGachaMaxCount_Original;
        private int freeGachaMaxCount_Packing;

        private bool isShopShow_Original;
        
        /// <summary>
        /// All fields keep their defaults, so each int and its packed twin start at 0 with no
        /// Packing call made. A getter used before its setter therefore hands IsHacking a 0 and 0
        /// pair, and the outcome depends on how IsHacking treats that pair.
        /// </summary>
        public ShopAdmissionBuy()
        {
                    }

public int generalTypeCode
{
    get
        {
        // The check runs on every read rather than once after loading, so the pair is compared
        // again each time generalTypeCode is accessed.
        if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        // There is no early exit after the quit call: if HackingQuitApplication comes back, the
        // stored value is still returned here.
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
/// Read and written directly; a change to this field is never compared against anything.
/// </summary>
public eEquipType priceType
{
get
    {
        return priceType_Original;
    }
    set { priceType_Original = value; }
}

public int price
{
    get
        {
        if (DataPacking.IsHacking(price_Original, price_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return price_Original;
    }
    set {
        // The plain field is assigned first because Packing reads it back. Swapping the two lines
        // would pack the previous price and leave the pair mismatched for the next read.
        price_Original = value;
	price_Packing = DataPacking.Packing(price_Original);
    }
}

public int exchageTypeCode
{
    get
        {
        if (DataPacking.IsHacking(exchageTypeCode_Original, exchageTypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return exchageTypeCode_Original;
    }
    set {
        exchageTypeCode_Original = value;
	exchageTypeCode_Packing = DataPacking.Packing(exchageTypeCode_Original);
    }
}

/// <summary>
/// Guarded separately from exchageTypeCode above; no check ties an amount to a particular type
/// code.
/// </summary>
public int exchageAmount
{
    get
        {
        if (DataPacking.IsHacking(exchageAmount_Original, exchageAmount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return exchageAmount_Original;
    }
    set {
        exchageAmount_Original = value;
	exchageAmount_Packing = DataPacking.Packing(exchageAmount_Original);
    }
}

/// <summary>
/// Like freeGachaMaxCount below, an int with no range check; zero or negative values are stored and
/// packed as given.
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
