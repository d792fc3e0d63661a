/*
 * Holds one shop package record: an int code, a product id string, int codes for a name text, two
 * description texts and an icon, a market style, a price type and float price, a limit, six
 * product type/amount slots and a shop visibility flag. Every int and float property is kept in
 * two fields, the value and a companion that the setter fills from DataPacking.Packing. On each
 * read, the getter for such a pair passes both fields to DataPacking.IsHacking and, if that
 * returns true, calls EodGameManager.Get.HackingQuitApplication with an empty string before
 * returning the value. The string, enum and bool properties have no companion and pass values
 * straight through.
 */
using UnityEngine;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// ShopPackageTableData
    /// </summary>
    [System.Serializable]
	public sealed class ShopPackage
	{
		/// <summary>
		/// Equals the number of public properties declared below: eleven single properties, twelve
		/// for the six product type/amount slots, and isShopShow, so 11 + 12 + 1 = 24. Nothing
		/// updates it when a property is added or removed, so it has to be changed by hand.
		/// </summary>
		public const int MemberCount = 24;

		/// <summary>
		/// 编号
		/// </summary>
		private int     generalTypeCode_Original;
		/// <summary>
		/// Companion of generalTypeCode_Original. Only the setter writes it, always as
		/// DataPacking.Packing of the value just stored, so after any set the two fields come from
		/// the same number. Both fields start at 0 when an instance is created.
		/// </summary>
		private int     generalTypeCode_Packing;

		/// <summary>
		/// 编号
		/// </summary>		
		public  int     generalTypeCode
		{
			// The check runs on every read. IsHacking receives the stored value and its companion,
			// and HackingQuitApplication is called only when the result is true. Within this
			// getter, the stored value is returned after that call as well.
			get { if( DataPacking.IsHacking( generalTypeCode_Original, generalTypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return generalTypeCode_Original ;}
			// The value is stored first and the companion is then computed from the stored field,
			// so the next read sees a pair written together. Code that assigns
			// generalTypeCode_Original without going through this setter leaves the companion
			// holding the packing of the older value.
			set { generalTypeCode_Original = value ; generalTypeCode_Packing = DataPacking.Packing( generalTypeCode_Original );}
		}

		/// <summary>
		/// 商品ID
		/// </summary>
		private string  productId_Original;

		/// <summary>
		/// 商品ID
		/// </summary>		
		public  string  productId
		{
			get
			{
				// This string has no companion, so reading it never calls DataPacking or
				// EodGameManager. An id that was never set comes back as null.
				return productId_Original;
			}
			
			set
            {
                // Any string is accepted, null and empty included, with no packing step.
                productId_Original = value;

            }
		}

		/// <summary>
		/// 客户端对应索引
		/// </summary>
		private int     clientKey_Original;
		/// <summary>
		/// Paired with clientKey_Original in the same way as the generalTypeCode fields. Each
		/// property checks only its own pair, so a read of clientKey validates no other field.
		/// </summary>
		private int     clientKey_Packing;

		/// <summary>
		/// 客户端对应索引
		/// </summary>		
		public  int     clientKey
		{
			get { if( DataPacking.IsHacking( clientKey_Original, clientKey_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return clientKey_Original ;}
			// Same store-then-pack order as every other packed setter. For example, setting 0
			// stores 0 and then Packing(0).
			set { clientKey_Original = value ; clientKey_Packing = DataPacking.Packing( clientKey_Original );}
		}

		/// <summary>
		/// 样式类型  0 常规
		/// </summary>
		private int     marketType_Original;
		private int     marketType_Packing;
		/// <summary>
		/// 样式类型  0 常规
		/// </summary>		
		public  int     marketType
		{
			get { if( DataPacking.IsHacking( marketType_Original, marketType_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return marketType_Original ;}
			// The note names only 0, the regular style. The setter accepts any int, negatives
			// included, and packs it without a range check.
			set { marketType_Original = value ; marketType_Packing = DataPacking.Packing( marketType_Original );}
		}

		/// <summary>
		/// nameTextKey
		/// </summary>
		private int     nameTextKey_Original;
		private int     nameTextKey_Packing;

		/// <summary>
		/// nameTextKey
		/// </summary>		
		public  int     nameTextKey
		{
			get { if( DataPacking.IsHacking( nameTextKey_Original, nameTextKey_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return nameTextKey_Original ;}
			// Stores the key as given. Nothing here checks that a matching text entry exists.
			set { nameTextKey_Original = value ; nameTextKey_Packing = DataPacking.Packing( nameTextKey_Original );}
		}

		/// <summary>
		/// 描述语索引A
		/// </summary>
		private int     descriptionTextCode_Original;
		private int     descriptionTextCode_Packing;

		/// <summary>
		/// 描述语索引A
		/// </summary>		
		public  int     descriptionTextCode
		{
			get { if( DataPacking.IsHacking( descriptionTextCode_Original, descriptionTextCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return descriptionTextCode_Original ;}
			// Descriptions A and B are separate pairs with separate checks. Setting one leaves the
			// other at its earlier value, or at 0 if it was never set.
			set { descriptionTextCode_Original = value ; descriptionTextCode_Packing = DataPacking.Packing( descriptionTextCode_Original );}
		}

		/// <summary>
		/// 描述语索引B
		/// </summary>
		private int     description2TextCode_Original;
		private int     description2TextCode_Packing;

		/// <summary>
		/// 描述语索引B
		/// </summary>		
		public  int     description2TextCode
		{
			get { if( DataPacking.IsHacking( description2TextCode_Original, description2TextCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return description2TextCode_Original ;}
			set { description2TextCode_Original = value ; description2TextCode_Packing = DataPacking.Packing( description2TextCode_Original );}
		}

		/// <summary>
		/// 图标索引
		/// </summary>
		private int     iconImageCode_Original;
		private int     iconImageCode_Packing;

		/// <summary>
		/// 图标索引
		/// </summary>		
		public  int     iconImageCode
		{
			get { if( DataPacking.IsHacking( iconImageCode_Original, iconImageCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return iconImageCode_Original ;}
			// The icon code is stored unchanged, and the check on read covers only this pair.
			set { iconImageCode_Original = value ; iconImageCode_Packing = DataPacking.Packing( iconImageCode_Original );}
		}

		/// <summary>
		/// 价格类型
		/// </summary>
		private eEquipType  priceType_Original;

		/// <summary>
		/// 价格类型
		/// </summary>		
		public  eEquipType  priceType
		{
			get
			{
				// The field's type is eEquipType. Like the other enum and string members, it is
				// returned without a DataPacking check.
				return priceType_Original;
			}
			
			set
            {
                priceType_Original = value;

            }
		}

		/// <summary>
		/// 价格
		/// </summary>
		private float   price_Original;
		/// <summary>
		/// This companion is a float, so DataPacking.Packing and DataPacking.IsHacking are used in
		/// their float forms for this property.
		/// </summary>
		private float   price_Packing;

		/// <summary>
		/// 价格
		/// </summary>		
		public  float   price
		{
			get { if( DataPacking.IsHacking( price_Original, price_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return price_Original ;}
			// Example: setting price to 9.99f stores 9.99f and then Packing(9.99f) in
			// price_Packing. A later read passes both floats to IsHacking and returns 9.99f. No
			// rounding or conversion happens in this class.
			set { price_Original = value ; price_Packing = DataPacking.Packing( price_Original );}
		}

		/// <summary>
		/// limitedNum
		/// </summary>
		private int     limitedNum_Original;
		private int     limitedNum_Packing;

		/// <summary>
		/// limitedNum
		/// </summary>		
		public  int     limitedNum
		{
			get { if( DataPacking.IsHacking( limitedNum_Original, limitedNum_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return limitedNum_Original ;}
			// Any int is stored, 0 and negatives included. This class does not interpret the
			// limit.
			set { limitedNum_Original = value ; limitedNum_Packing = DataPacking.Packing( limitedNum_Original );}
		}

		/// <summary>
		/// 商品1类型编号
		/// </summary>
		private int     product1TypeCode_Original;
		/// <summary>
		/// Products 1 to 6 each have a type code and an amount, and each of those has its own pair.
		/// Nothing ties a slot's amount to its type, so either can be set alone, and an untouched
		/// slot reads as type 0 with amount 0.
		/// </summary>
		private int     product1TypeCode_Packing;
		/// <summary>
		/// 商品1类型编号
		/// </summary>		
		public  int     product1TypeCode
		{
			get { if( DataPacking.IsHacking( product1TypeCode_Original, product1TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product1TypeCode_Original ;}
			set { product1TypeCode_Original = value ; product1TypeCode_Packing = DataPacking.Packing( product1TypeCode_Original );}
		}

		/// <summary>
		/// 商品1数量
		/// </summary>
		private int     product1Amount_Original;
		private int     product1Amount_Packing;

		/// <summary>
		/// 商品1数量
		/// </summary>		
		public  int     product1Amount
		{
			get { if( DataPacking.IsHacking( product1Amount_Original, product1Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product1Amount_Original ;}
			// The amount is stored as given. No link to product1TypeCode is checked here.
			set { product1Amount_Original = value ; product1Amount_Packing = DataPacking.Packing( product1Amount_Original );}
		}

		/// <summary>
		/// 商品2类型编号
		/// </summary>
		private int     product2TypeCode_Original;
		private int     product2TypeCode_Packing;
		/// <summary>
		/// 商品2类型编号
		/// </summary>		
		public  int     product2TypeCode
		{
			get { if( DataPacking.IsHacking( product2TypeCode_Original, product2TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product2TypeCode_Original ;}
			set { product2TypeCode_Original = value ; product2TypeCode_Packing = DataPacking.Packing( product2TypeCode_Original );}
		}

		/// <summary>
		/// 商品2数量
		/// </summary>
		private int     product2Amount_Original;
		private int     product2Amount_Packing;

		/// <summary>
		/// 商品2数量
		/// </summary>		
		public  int     product2Amount
		{
			get { if( DataPacking.IsHacking( product2Amount_Original, product2Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product2Amount_Original ;}
			set { product2Amount_Original = value ; product2Amount_Packing = DataPacking.Packing( product2Amount_Original );}
		}

		/// <summary>
		/// 商品3类型编号
		/// </summary>
		private int     product3TypeCode_Original;
		private int     product3TypeCode_Packing;
		/// <summary>
		/// 商品3类型编号
		/// </summary>		
		public  int     product3TypeCode
		{
			get { if( DataPacking.IsHacking( product3TypeCode_Original, product3TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product3TypeCode_Original ;}
			set { product3TypeCode_Original = value ; product3TypeCode_Packing = DataPacking.Packing( product3TypeCode_Original );}
		}

		/// <summary>
		/// 商品3数量
		/// </summary>
		private int     product3Amount_Original;
		private int     product3Amount_Packing;

		/// <summary>
		/// 商品3数量
		/// </summary>		
		public  int     product3Amount
		{
			get { if( DataPacking.IsHacking( product3Amount_Original, product3Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product3Amount_Original ;}
			set { product3Amount_Original = value ; product3Amount_Packing = DataPacking.Packing( product3Amount_Original );}
		}

		/// <summary>
		/// 商品4类型编号
		/// </summary>
		private int     product4TypeCode_Original;
		private int     product4TypeCode_Packing;
		/// <summary>
		/// 商品4类型编号
		/// </summary>		
		public  int     product4TypeCode
		{
			get { if( DataPacking.IsHacking( product4TypeCode_Original, product4TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product4TypeCode_Original ;}
			set { product4TypeCode_Original = value ; product4TypeCode_Packing = DataPacking.Packing( product4TypeCode_Original );}
		}

		/// <summary>
		/// 商品4数量
		/// </summary>
		private int     product4Amount_Original;
		private int     product4Amount_Packing;

		/// <summary>
		/// 商品4数量
		/// </summary>		
		public  int     product4Amount
		{
			get { if( DataPacking.IsHacking( product4Amount_Original, product4Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product4Amount_Original ;}
			// There is no array of slots. Each slot is its own pair of properties, so adding a
			// seventh slot means new fields, new properties and a new MemberCount.
			set { product4Amount_Original = value ; product4Amount_Packing = DataPacking.Packing( product4Amount_Original );}
		}

		/// <summary>
		/// 商品5类型编号
		/// </summary>
		private int     product5TypeCode_Original;
		private int     product5TypeCode_Packing;
		/// <summary>
		/// 商品5类型编号
		/// </summary>		
		public  int     product5TypeCode
		{
			get { if( DataPacking.IsHacking( product5TypeCode_Original, product5TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product5TypeCode_Original ;}
			set { product5TypeCode_Original = value ; product5TypeCode_Packing = DataPacking.Packing( product5TypeCode_Original );}
		}

		/// <summary>
		/// 商品5数量
		/// </summary>
		private int     product5Amount_Original;
		private int     product5Amount_Packing;

		/// <summary>
		/// 商品5数量
		/// </summary>		
		public  int     product5Amount
		{
			get { if( DataPacking.IsHacking( product5Amount_Original, product5Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product5Amount_Original ;}
			set { product5Amount_Original = value ; product5Amount_Packing = DataPacking.Packing( product5Amount_Original );}
		}

		/// <summary>
		/// 商品6类型编号
		/// </summary>
		private int     product6TypeCode_Original;
		private int     product6TypeCode_Packing;
		/// <summary>
		/// 商品6类型编号
		/// </summary>		
		public  int     product6TypeCode
		{
			get { if( DataPacking.IsHacking( product6TypeCode_Original, product6TypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product6TypeCode_Original ;}
			set { product6TypeCode_Original = value ; product6TypeCode_Packing = DataPacking.Packing( product6TypeCode_Original );}
		}

		/// <summary>
		/// 商品6数量
		/// </summary>
		private int     product6Amount_Original;
		private int     product6Amount_Packing;

		/// <summary>
		/// 商品6数量
		/// </summary>		
		public  int     product6Amount
		{
			get { if( DataPacking.IsHacking( product6Amount_Original, product6Amount_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return product6Amount_Original ;}
			// This is the last packed pair in the class. The setter keeps the same store-then-pack
			// order.
			set { product6Amount_Original = value ; product6Amount_Packing = DataPacking.Packing( product6Amount_Original );}
		}

		/// <summary>
		/// isShopShow
		/// </summary>
		private bool    isShopShow_Original;

		/// <summary>
		/// isShopShow
		/// </summary>		
		public  bool    isShopShow
		{
			get
			{
				// Returned directly with no companion or check. A package whose flag was never set
				// reads as false.
				return isShopShow_Original;
			}
			
			set
            {
                isShopShow_Original = value;

            }
		}

	}
}
