/*
 * Holds one event package offer. It carries a product id string, a client key and market type,
 * text and popup image codes, a float price with an eEquipType price kind, a limit number, six
 * product slots (each a type code and an amount), and a popup flag. Twenty-one members, including
 * the float price, use the plain-plus-packed pair whose getter runs DataPacking.IsHacking and
 * calls EodGameManager.Get.HackingQuitApplication on a true result before returning. productId,
 * priceType and isPopupShow are stored and returned unchecked.
 */
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
        /// 이벤트 패키지
    /// </summary>
    [Serializable]
    public sealed class ShopEventPackage
    {
        /// <summary>
        /// Twenty-four counts the public properties: twenty-one guarded (eight ints outside the
        /// slots, twelve slot ints and the float price) plus productId, priceType and isPopupShow.
        /// </summary>
        public const int MemberCount = 24;

        private int generalTypeCode_Original;
        private int generalTypeCode_Packing;

        /// <summary>
        /// The only string member, kept without a packed twin; it stays null until productId is
        /// set.
        /// </summary>
        private string productId_Original;

        private int clientKey_Original;
        private int clientKey_Packing;

        private int marketType_Original;
        private int marketType_Packing;

        private int nameTextKey_Original;
        private int nameTextKey_Packing;

        private int descriptionTextCode_Original;
        private int descriptionTextCode_Packing;

        private int description2TextCode_Original;
        private int description2TextCode_Packing;
        private int popupImageCode_Original;
        private int popupImageCode_Packing;

        private eEquipType priceType_Original;

        private float price_Original;
        private float price_Packing;

        private int limitedNum_Original;
        private int limitedNum_Packing;

        private int product1TypeCode_Original;
        private int product1TypeCode_Packing;

        private int product1Amount_Original;
        private int product1Amount_Packing;

        private int product2TypeCode_Original;
        private int product2TypeCode_Packing;

        private int product2Amount_Original;
        private int product2Amount_Packing;

        private int product3TypeCode_Original;
        private int product3TypeCode_Packing;

        private int product3Amount_Original;
        private int product3Amount_Packing;

        private int product4TypeCode_Original;
        private int product4TypeCode_Packing;

        private int product4Amount_Original;
        private int product4Amount_Packing;

        private int product5TypeCode_Original;
        private int product5TypeCode_Packing;

        private int product5Amount_Original;
        private int product5Amount_Packing;

        private int product6TypeCode_Original;
        private int product6TypeCode_Packing;

        private int product6Amount_Original;
        private int product6Amount_Packing;

        private bool isPopupShow_Original;
        
        /// <summary>
        /// Leaves every int, the float price and their twins at 0 and productId null; nothing is
        /// packed until each setter runs.
        /// </summary>
        public ShopEventPackage()
        {
                    }

public int generalTypeCode
{
    get
        {
        // The pair is compared on each read; a true result triggers the quit call, yet control
        // still reaches the return below if that call comes back.
        if (DataPacking.IsHacking(generalTypeCode_Original, generalTypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return generalTypeCode_Original;
    }
    set {
        generalTypeCode_Original = value;
	generalTypeCode_Packing = DataPacking.Packing(generalTypeCode_Original);
    }
}

/// <summary>
/// No IsHacking call here, so the getter returns whatever was last assigned, including null.
/// </summary>
public string productId
{
    get
        {
        return productId_Original;}
    set {
        productId_Original = value;
    }
}

/// <summary>
/// Any int is accepted; the class enforces no range or enum for it, and marketType below is handled
/// the same way.
/// </summary>
public int clientKey
{
    get
        {
        if (DataPacking.IsHacking(clientKey_Original, clientKey_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return clientKey_Original;
    }
    set {
        clientKey_Original = value;
	clientKey_Packing = DataPacking.Packing(clientKey_Original);
    }
}

public int marketType
{
    get
        {
        if (DataPacking.IsHacking(marketType_Original, marketType_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return marketType_Original;
    }
    set {
        marketType_Original = value;
	marketType_Packing = DataPacking.Packing(marketType_Original);
    }
}

/// <summary>
/// The three text codes and the popup image code follow the same pair pattern, each checked on its
/// own.
/// </summary>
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

public int popupImageCode
{
    get
        {
        if (DataPacking.IsHacking(popupImageCode_Original, popupImageCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return popupImageCode_Original;
    }
    set {
        popupImageCode_Original = value;
	popupImageCode_Packing = DataPacking.Packing(popupImageCode_Original);
    }
}

/// <summary>
/// An enum with no twin, read and written directly, unlike the float price that follows.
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
/// Same pattern with a float: Packing is called with the float value, its result is kept in the
/// float price_Packing field, and IsHacking receives the two floats.
/// </summary>
public float price
{
    get
        {
        if (DataPacking.IsHacking(price_Original, price_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return price_Original;
    }
    set {
        price_Original = value;
	// Assignment comes first so Packing sees the new price; reversing these lines would pack the
	// old value.
	price_Packing = DataPacking.Packing(price_Original);
    }
}

/// <summary>
/// Stored as given, including 0 or negatives; the class keeps no count of purchases to hold against
/// this number.
/// </summary>
public int limitedNum
{
    get
        {
        if (DataPacking.IsHacking(limitedNum_Original, limitedNum_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return limitedNum_Original;
    }
    set {
        limitedNum_Original = value;
	limitedNum_Packing = DataPacking.Packing(limitedNum_Original);
    }
}

/// <summary>
/// First of six slots. Each slot is two independently guarded properties, a type code and an
/// amount, e.g. product1TypeCode with product1Amount. A slot never set reads 0 for both, and
/// nothing here requires a slot to be filled or an amount to suit its code.
/// </summary>
public int product1TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product1TypeCode_Original, product1TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product1TypeCode_Original;
    }
    set {
        product1TypeCode_Original = value;
	product1TypeCode_Packing = DataPacking.Packing(product1TypeCode_Original);
    }
}

/// <summary>
/// Checked only against its own packed twin; no check links it to product1TypeCode.
/// </summary>
public int product1Amount
{
    get
        {
        if (DataPacking.IsHacking(product1Amount_Original, product1Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product1Amount_Original;
    }
    set {
        product1Amount_Original = value;
	product1Amount_Packing = DataPacking.Packing(product1Amount_Original);
    }
}

/// <summary>
/// Second slot, same two-property layout as the first.
/// </summary>
public int product2TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product2TypeCode_Original, product2TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product2TypeCode_Original;
    }
    set {
        product2TypeCode_Original = value;
	product2TypeCode_Packing = DataPacking.Packing(product2TypeCode_Original);
    }
}

public int product2Amount
{
    get
        {
        if (DataPacking.IsHacking(product2Amount_Original, product2Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product2Amount_Original;
    }
    set {
        product2Amount_Original = value;
	product2Amount_Packing = DataPacking.Packing(product2Amount_Original);
    }
}

/// <summary>
/// Third slot; like the others, its code and amount are set and checked one at a time.
/// </summary>
public int product3TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product3TypeCode_Original, product3TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product3TypeCode_Original;
    }
    set {
        product3TypeCode_Original = value;
	product3TypeCode_Packing = DataPacking.Packing(product3TypeCode_Original);
    }
}

public int product3Amount
{
    get
        {
        if (DataPacking.IsHacking(product3Amount_Original, product3Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product3Amount_Original;
    }
    set {
        product3Amount_Original = value;
	product3Amount_Packing = DataPacking.Packing(product3Amount_Original);
    }
}

/// <summary>
/// Fourth slot; setting the code alone leaves the amount at its previous value, 0 on a fresh
/// object.
/// </summary>
public int product4TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product4TypeCode_Original, product4TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product4TypeCode_Original;
    }
    set {
        product4TypeCode_Original = value;
	product4TypeCode_Packing = DataPacking.Packing(product4TypeCode_Original);
    }
}

public int product4Amount
{
    get
        {
        if (DataPacking.IsHacking(product4Amount_Original, product4Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product4Amount_Original;
    }
    set {
        product4Amount_Original = value;
	product4Amount_Packing = DataPacking.Packing(product4Amount_Original);
    }
}

/// <summary>
/// Fifth slot, built the same way as the first.
/// </summary>
public int product5TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product5TypeCode_Original, product5TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product5TypeCode_Original;
    }
    set {
        product5TypeCode_Original = value;
	product5TypeCode_Packing = DataPacking.Packing(product5TypeCode_Original);
    }
}

public int product5Amount
{
    get
        {
        if (DataPacking.IsHacking(product5Amount_Original, product5Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product5Amount_Original;
    }
    set {
        product5Amount_Original = value;
	product5Amount_Packing = DataPacking.Packing(product5Amount_Original);
    }
}

/// <summary>
/// Last slot. The class has exactly six, held as fixed fields rather than a list, and MemberCount
/// counts each slot property one by one.
/// </summary>
public int product6TypeCode
{
    get
        {
        if (DataPacking.IsHacking(product6TypeCode_Original, product6TypeCode_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product6TypeCode_Original;
    }
    set {
        product6TypeCode_Original = value;
	product6TypeCode_Packing = DataPacking.Packing(product6TypeCode_Original);
    }
}

public int product6Amount
{
    get
        {
        if (DataPacking.IsHacking(product6Amount_Original, product6Amount_Packing))
        {EodGameManager.Get.HackingQuitApplication(string.Empty);}

        return product6Amount_Original;
    }
    set {
        product6Amount_Original = value;
	product6Amount_Packing = DataPacking.Packing(product6Amount_Original);
    }
}

/// <summary>
/// A plain flag without a twin; false until set.
/// </summary>
public bool isPopupShow
{
get
    {
        return isPopupShow_Original;
    }
    set { isPopupShow_Original = value; }
}
    }
}
