/*
 * Holds one premium shop package record. It has the same core as the plain shop package: code,
 * product id, client key, market type, name and description codes, price type and price, limit,
 * and six product type/amount slots. It adds a next-step code and a popup image code, has one
 * description code instead of two, and ends with a button visibility flag. Each int and float
 * property is a value/companion pair. The setter fills the companion from DataPacking.Packing, and
 * the getter asks DataPacking.IsHacking about the pair before returning the value, calling
 * HackingQuitApplication on a true result. The string, enum and bool members have no companion and
 * no check.
 */
using UnityEngine;
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// ShopPremiumPackageTableData
    /// </summary>
    [System.Serializable]
	public sealed class ShopPremiumPackage
	{
		/// <summary>
		/// Matches the public properties below: eleven single properties, twelve slot properties
		/// and buttonShow, so 11 + 12 + 1 = 24. The total equals the plain package's count because
		/// nextStepCode and popupImageCode take the places of the second description and the icon.
		/// </summary>
		public const int MemberCount = 24;

		/// <summary>
		/// 编号
		/// </summary>
		private int     generalTypeCode_Original;
		/// <summary>
		/// Written only by the generalTypeCode setter, right after the value. The pair starts as
		/// two zeros on a new instance.
		/// </summary>
		private int     generalTypeCode_Packing;

		/// <summary>
		/// 编号
		/// </summary>		
		public  int     generalTypeCode
		{
			// Both fields are read and compared through IsHacking on every access, so a loop that
			// reads this property many times calls the check each time.
			get { if( DataPacking.IsHacking( generalTypeCode_Original, generalTypeCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return generalTypeCode_Original ;}
			// Store first, then pack from the stored field. Reversing these steps would pack the
			// previous value and leave a mismatched pair for the next read.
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
				// The string has no companion, so reads skip DataPacking entirely. The value is
				// null until set.
				return productId_Original;
			}
			
			set
            {
                productId_Original = value;

            }
		}

		/// <summary>
		/// 客户端对应索引
		/// </summary>
		private int     clientKey_Original;
		private int     clientKey_Packing;

		/// <summary>
		/// 客户端对应索引
		/// </summary>		
		public  int     clientKey
		{
			// Checks only the clientKey pair. Other properties of the same record are checked only
			// when they are read.
			get { if( DataPacking.IsHacking( clientKey_Original, clientKey_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return clientKey_Original ;}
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
			// Any int is accepted. The note names only 0, the regular style.
			set { marketType_Original = value ; marketType_Packing = DataPacking.Packing( marketType_Original );}
		}

		/// <summary>
		/// 下步弹窗编号，0: 打开下一弹窗，空: 无
		/// </summary>
		private int     nextStepCode_Original;
		/// <summary>
		/// Companion of nextStepCode_Original, written only by the setter below.
		/// </summary>
		private int     nextStepCode_Packing;
		/// <summary>
		/// 下步弹窗编号，0: 打开下一弹窗，空: 无
		/// </summary>		
		public  int     nextStepCode
		{
			get { if( DataPacking.IsHacking( nextStepCode_Original, nextStepCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return nextStepCode_Original ;}
			// Being an int, this field reads 0 until set, which the note lists as opening the next
			// popup. Nothing in this class can represent the empty case.
			set { nextStepCode_Original = value ; nextStepCode_Packing = DataPacking.Packing( nextStepCode_Original );}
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
			// Stores the key unchanged and packs it. No lookup of the text happens here.
			set { nameTextKey_Original = value ; nameTextKey_Packing = DataPacking.Packing( nameTextKey_Original );}
		}

		/// <summary>
		/// 描述语索引
		/// </summary>
		private int     descriptionTextCode_Original;
		private int     descriptionTextCode_Packing;

		/// <summary>
		/// 描述语索引
		/// </summary>		
		public  int     descriptionTextCode
		{
			get { if( DataPacking.IsHacking( descriptionTextCode_Original, descriptionTextCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return descriptionTextCode_Original ;}
			// There is only one description code here, while the plain shop package has two.
			set { descriptionTextCode_Original = value ; descriptionTextCode_Packing = DataPacking.Packing( descriptionTextCode_Original );}
		}

		/// <summary>
		/// 弹窗图编号
		/// </summary>
		private int     popupImageCode_Original;
		/// <summary>
		/// Companion for the popup image code. It follows the same rule: it changes only when
		/// popupImageCode is set.
		/// </summary>
		private int     popupImageCode_Packing;

		/// <summary>
		/// 弹窗图编号
		/// </summary>		
		public  int     popupImageCode
		{
			get { if( DataPacking.IsHacking( popupImageCode_Original, popupImageCode_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return popupImageCode_Original ;}
			// The image code is stored as given and checked only when popupImageCode is read.
			set { popupImageCode_Original = value ; popupImageCode_Packing = DataPacking.Packing( popupImageCode_Original );}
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
				// The enum value is returned as stored. It has no companion, so this read triggers
				// no check.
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
		/// This companion is a float, matching the float price, so the float forms of Packing and
		/// IsHacking apply.
		/// </summary>
		private float   price_Packing;

		/// <summary>
		/// 价格
		/// </summary>		
		public  float   price
		{
			get { if( DataPacking.IsHacking( price_Original, price_Packing ) ){ EodGameManager.Get.HackingQuitApplication (string.Empty); } return price_Original ;}
			// Example: setting price to 4.5f leaves price_Original at 4.5f and price_Packing at
			// Packing(4.5f). Reading price checks that pair and then returns 4.5f.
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
			// Stored and packed without a range check, so 0 and negative limits are kept as given.
			set { limitedNum_Original = value ; limitedNum_Packing = DataPacking.Packing( limitedNum_Original );}
		}

		/// <summary>
		/// 商品1类型编号
		/// </summary>
		private int     product1TypeCode_Original;
		/// <summary>
		/// Product slots 1 to 6 are independent pairs. A type code set without an amount still
		/// reads its amount as 0.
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
			// Setting an amount never changes the slot's type code, and setting a type code never
			// changes its amount.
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
			// Slots share no storage. Each of the twelve slot properties packs and checks only its
			// own two fields.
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
			// This is the last packed pair in this class.
			set { product6Amount_Original = value ; product6Amount_Packing = DataPacking.Packing( product6Amount_Original );}
		}

		/// <summary>
		/// 按钮显示
		/// </summary>
		private bool    buttonShow_Original;
		/// <summary>
		/// 按钮显示
		/// </summary>		
		public  bool    buttonShow
		{
			get
			{
				// Returned with no companion or check. It is false until set.
				return buttonShow_Original;
			}
			
			set
            {
                buttonShow_Original = value;

            }
		}

	}
}
