/*
 * Holds client-side constants and lookup helpers: server address tables, HTTP header names,
 * character part types with their array slots, grade-based icon names, and icon mappings for
 * promotion items and dungeon modes. Every helper is a plain switch or array lookup with no shared
 * state. Part conversions go from string to eType to array index and back. The icon lookups return
 * a default name for any value they do not list.
 */
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.Client.Define
{
	/// <summary>
	/// 네트워크 관련
	/// </summary>
	public static class Network
	{
		/// <summary>
		/// HTTP 접속 주소
		/// </summary>
		public static class Address
		{
			/// <summary>
			/// 인증 서버 주소
			/// </summary>
			public static class Authentication
			{
				/// <summary>
				/// Fixed endpoints for local, developer, QA and balance test builds; nothing in
				/// this class selects between them.
				/// </summary>
				public const string	Local = "http://localhost:60468/Index";    // 로컬 개발
				public const string DeveloperTest = "http://dev.server.example:7200/Authentication/Index"; // 개발자 테스트
				public const string QualityAssurance = "http://rc.server.example:7200/Authentication/Index";  // QA
				public const string BalanceTest = "http://192.168.0.210:7200/Authentication/Index";    // 기획 테스트
				
				/// <summary>
				/// A 2-by-5 table indexed [serviceRegion, serviceNode]; row 0 holds only empty
				/// entries, and in row 1 column 0 is empty.
				/// </summary>
				public static string[,]	Publish = 
				{
					{string.Empty,					string.Empty, string.Empty, string.Empty, string.Empty},
					{string.Empty, "http://203.0.113.1:8080", "http://203.0.113.2:8080", "http://203.0.113.3:8080", "http://203.0.113.4:8080"},
				};
				/// <summary>
				/// Plain array lookup: region must be 0 or 1 and node 0 to 4, otherwise
				/// IndexOutOfRangeException is thrown. For example GetAddress(1, 2) returns the
				/// third entry of the second row. Publish is a mutable static field, so replacing
				/// its contents changes what this returns.
				/// </summary>
				public static string	GetAddress(int serviceRegion, int serviceNode)
				{
					return Publish[serviceRegion, serviceNode];
				}
			}
		
			/// <summary>
			/// 게임 서버 주소
			/// </summary>
			public static class	Game
			{
				/// <summary>
				/// Local and test endpoints for the game server, parallel to the authentication set
				/// above.
				/// </summary>
				public const string	Local = "http://localhost:24514/Index";    // 로컬 개발
				public const string	DeveloperTest = "http://dev.server.example:7200/Game/Index";   // 개발자 테스트
				public const string QualityAssurance = "http://rc.server.example:7200/Game/Index";  // QA
				public const string BalanceTest = "http://192.168.0.210:7200/Game/Index";     // 기획 테스트
			
				/// <summary>
				/// A 2-by-5-by-6 table indexed [serviceRegion, serviceNode, serverNumber]; region 0
				/// is entirely empty, and in region 1 the node 0 row is empty while nodes 1 to 4
				/// each list six servers.
				/// </summary>
				public static string[,,] Publish = 
				{
					{
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
					},
					{
						{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
						{"http://203.0.113.10:8888/Game/Index", "http://203.0.113.11:7200/Game/Index", "http://203.0.113.12:7200/Game/Index", "http://203.0.113.13:7200/Game/Index", "http://203.0.113.14:7200/Game/Index", "http://203.0.113.15:7200/Game/Index"},
						{"http://203.0.113.20:7200/Game/Index", "http://203.0.113.21:7200/Game/Index", "http://203.0.113.22:7200/Game/Index", "http://203.0.113.23:7200/Game/Index", "http://203.0.113.24:7200/Game/Index", "http://203.0.113.25:7200/Game/Index"},
						{"http://203.0.113.30:7200/Game/Index", "http://203.0.113.31:7200/Game/Index", "http://203.0.113.32:7200/Game/Index", "http://203.0.113.33:7200/Game/Index", "http://203.0.113.34:7200/Game/Index", "http://203.0.113.35:7200/Game/Index"},
						{"http://203.0.113.40:7200/Game/Index", "http://203.0.113.41:7200/Game/Index", "http://203.0.113.42:7200/Game/Index", "http://203.0.113.43:7200/Game/Index", "http://203.0.113.44:7200/Game/Index", "http://203.0.113.45:7200/Game/Index"},
					},
				};
				/// <summary>
				/// Valid ranges are region 0 to 1, node 0 to 4 and server 0 to 5; anything else
				/// throws IndexOutOfRangeException. For example GetAddress(1, 3, 0) reads the first
				/// server of the fourth node row in region 1.
				/// </summary>
				public static string	GetAddress(int serviceRegion, int serviceNode, int serverNumber)
				{
					return Publish[serviceRegion, serviceNode, serverNumber];
				}
			}
		}

		/// <summary>
		/// HTTP 특별 헤더
		/// </summary>
		public static class HttpHeader
		{
			/// <summary>
			/// Header names and values kept as plain strings. The content type has a JSON value and
			/// a separate octet-stream value for binary bodies. The two cookie names differ only in
			/// letter case, which HTTP header matching ignores.
			/// </summary>
			public const string	ContentTypeKey = "Content-Type";
			public const string ContentTypeValue = "application/json";
			public const string ReleaseContentTypeValue = "application/octet-stream";
			public const string	Cookie = "cookie";
			public const string SetCookie = "SET-COOKIE";
		}
	}

	/// <summary>
	/// 캐릭터 파트 이름, 속성 타입
	/// </summary>
	public static class Part
	{
		/// <summary>
		/// 부위 타입명
		/// </summary>
		public enum	eType
		{
			/// <summary>
			/// Invalid is 0, so an unset or unmatched part reads as Invalid. Each real type's
			/// numeric value is one more than its ArrayIndex slot; for example Head is 1 and sits
			/// in slot 0.
			/// </summary>
			Invalid = 0,
			Head,
			Face,
			Body,
			Special,
			Weapon,
			SubWeapon,
		}

		/// <summary>
		/// 부위 옵션/속성/효과 타입
		/// </summary>
		public enum eProperty
		{
			/// <summary>
			/// Invalid is 0 as the default; no conversion in this class handles eProperty.
			/// </summary>
			Invalid = 0,
			Attach,
			Skinning,
		}

		/// <summary>
		/// 파트 인덱스
		/// </summary>
		public static class ArrayIndex
		{
			/// <summary>
			/// Length, First and Last describe slots 0 to 5 for loops over all six parts; the
			/// per-part constants must stay in step with TypeToArrayIndex and ArrayIndexToType.
			/// </summary>
			public const int Length = 6;
			public const int First = 0;
			public const int Last = 5;
			public const int Head = 0;
			public const int Face = 1;
			public const int Body = 2;
			public const int Special = 3;
			public const int Weapon = 4;
			public const int SubWeapon = 5;
		}

		/// <summary>
		/// 파트 부위명 <-> ArrayIndex 변환 테이블
		/// </summary>
		static System.Collections.Generic.Dictionary<string, int>	aug;

		/// <summary>
		/// 파싱한 문자열을 부위 타입명(eType)으로 변환합니다.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static eType	StringToType(string str)
		{
			// Case-sensitive exact match; "weapon", an empty string or null all fall through to
			// Invalid.
			switch (str)
				{
				case "Head":	return eType.Head;
				case "Face":	return eType.Face;
				case "Body":	return eType.Body;
				case "Special":	return eType.Special;
				case "Weapon":	return eType.Weapon;
				case "SubWeapon":	return eType.SubWeapon;
				}
			return eType.Invalid;
		}

		/// <summary>
		/// 부위 타입명(eType)을 ArrayIndex로 변환합니다.
		/// </summary>
		/// <param name="Value"></param>
		/// <returns></returns>
		public static int	TypeToArrayIndex(eType Value)
		{
			// Starts at -1, so Invalid or any undefined enum value maps to an index that callers
			// must check before using it in an array.
			int Ret = -1;
			switch (Value)
				{
				case eType.Head:	Ret = ArrayIndex.Head; break;
				case eType.Face:	Ret = ArrayIndex.Face; break;
				case eType.Body:	Ret = ArrayIndex.Body; break;
				case eType.Special:		Ret = ArrayIndex.Special; break;
				case eType.Weapon:		Ret = ArrayIndex.Weapon; break;
				case eType.SubWeapon:	Ret = ArrayIndex.SubWeapon; break;
				}
			return Ret;
		}

		/// <summary>
		/// ArrayIndex를 부위 타입명(eType)으로 변환합니다.
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		public static eType	ArrayIndexToType(int Index)
		{
			// Out-of-range indexes such as -1 or 6 map to Invalid, so this and TypeToArrayIndex
			// round-trip only for slots 0 to 5; for example slot 4 gives Weapon, and Weapon gives
			// 4 back.
			eType Ret = eType.Invalid;
			switch (Index)
				{
				case ArrayIndex.Head:	Ret = eType.Head; break;
				case ArrayIndex.Face:	Ret = eType.Face; break;
				case ArrayIndex.Body:	Ret = eType.Body; break;
				case ArrayIndex.Special:	Ret = eType.Special; break;
				case ArrayIndex.Weapon:		Ret = eType.Weapon; break;
				case ArrayIndex.SubWeapon:	Ret = eType.SubWeapon; break;
				}
			return Ret;
		}
	}

	public static class BackgroundGradeName
	{
		/// <summary>
		/// Sprite names for the item-unlock slot background, one for each grade from Common to
		/// Immortal.
		/// </summary>
		public const string IconBackgroundGradeCommon = "itemslot_common";				// 아이템 잠금해제 배경이미지(Common)
		public const string	IconBackgroundGradeUncommon = "itemslot_uncommon";			// 아이템 잠금해제 배경이미지(UnCommon)
		public const string	IconBackgroundGradeSuperior = "itemslot_superior";			// 아이템 잠금해제 배경이미지(Superior)
		public const string	IconBackgroundGradeRare = "itemslot_rare";					// 아이템 잠금해제 배경이미지(Rare)
		public const string	IconBackgroundGradeEpic = "itemslot_epic";					// 아이템 잠금해제 배경이미지(Epic)
		public const string IconBackgroundGradeLegendary = "itemslot_legendary";		// 아이템 잠금해제 배경이미지(Legendary)
		public const string	IconBackgroundGradeImmortal = "itemslot_Immortal";			// 아이템 잠금해제 배경이미지(Immortal)


		/// <summary>
		/// Only five summon grades have a servant background here, with no Legendary or Immortal
		/// entries.
		/// </summary>
		public const string IconServantPieceBackgroundCommon	= "Servantitemslot_01";		// 출전 UI Icon 배경(Common)
		public const string	IconServantPieceBackgroundUnCommon	= "Servantitemslot_02";		// 출전 UI Icon 배경(UnCommon)
		public const string	IconServantPieceBackgroundSuperior	= "Servantitemslot_03";		// 출전 UI Icon 배경(Superior)
		public const string	IconServantPieceBackgroundRare	= "Servantitemslot_04";			// 출전 UI Icon 배경(Rare)
		public const string	IconServantPieceBackgroundEpic	= "Servantitemslot_05";			// 출전 UI Icon 배경(Epic)

		public const string IconInvenSlotBackgroundCommon = "Inven_itemslot_common";		// Inven Slot 아이템 등급 배경(Common)
		public const string	IconInvenSlotBackgroundUnCommon = "Inven_itemslot_uncommon";		// Inven Slot 아이템 등급 배경(UnCommon)
		public const string	IconInvenSlotBackgroundSuperrior = "Inven_itemslot_superior";	// Inven Slot 아이템 등급 배경(Superrior)
		public const string	IconInvenSlotBackgroundRare = "Inven_itemslot_rare";				// Inven Slot 아이템 등급 배경(Rare)
		public const string	IconInvenSlotBackgroundEpic = "Inven_itemslot_epic";				// Inven Slot 아이템 등급 배경(Epic)
		public const string	IconInvenSlotBackgroundLegendary = "Inven_itemslot_legendary";	// Inven Slot 아이템 등급 배경(Legendary)
		public const string	IconInvenSlotBackgroundImmortal = "Inven_itemslot_Immortal";		// Inven Slot 아이템 등급 배경(Immortal)

		public const string IconLottoBackgroundCommon = "Icon_Lotto_back_common";
		public const string	IconLottoBackgroundUnCommon = "Icon_Lotto_back_uncommon";
		public const string	IconLottoBackgroundSuperior = "Icon_Lotto_back_superior";
		public const string	IconLottoBackgroundRare = "Icon_Lotto_back_rare";
		public const string	IconLottoBackgroundEpic = "Icon_Lotto_back_epic";
		public const string	IconLottoBackgroundLegendary = "Icon_Lotto_back_legendary";
		public const string	IconLottoBackgroundImmortal = "Icon_Lotto_back_Immortal";

		/// <summary>
		/// Each listed grade maps to its own name; any grade not in the switch falls back to the
		/// Common image instead of failing.
		/// </summary>
		public static string GetBackgroundGradeName( Item.eGrade eGrade )
		{
			switch ( eGrade )
			{
				case Item.eGrade.Common:		return IconBackgroundGradeCommon;
				case Item.eGrade.UnCommon:		return IconBackgroundGradeUncommon;
				case Item.eGrade.Superior:		return IconBackgroundGradeSuperior;
				case Item.eGrade.Rare:			return IconBackgroundGradeRare;
				case Item.eGrade.Epic:			return IconBackgroundGradeEpic;
    	        case Item.eGrade.Legendary:     return IconBackgroundGradeLegendary;
				case Item.eGrade.Immortal:		return IconBackgroundGradeImmortal;
			}

			return IconBackgroundGradeCommon;
		}

		/// <summary>
		/// Any grade the switch does not list gets the Common servant background.
		/// </summary>
		public static string GetServantPieceBackgroundGradeName( TableEnum.eSummonGrade eGrade )
		{
			switch ( eGrade )
			{
				case TableEnum.eSummonGrade.Common:		return IconServantPieceBackgroundCommon;
				case TableEnum.eSummonGrade.UnCommon:	return IconServantPieceBackgroundUnCommon;	
				case TableEnum.eSummonGrade.Superior:	return IconServantPieceBackgroundSuperior;
				case TableEnum.eSummonGrade.Rare:		return IconServantPieceBackgroundRare;
				case TableEnum.eSummonGrade.Epic:		return IconServantPieceBackgroundEpic;
			}

			return IconServantPieceBackgroundCommon;
		}

		/// <summary>
		/// Same mapping as GetBackgroundGradeName but using the inventory-slot names; unlisted
		/// grades give the Common slot.
		/// </summary>
		public static string GetInvenSlotBackgroundName( Item.eGrade eGrade )
		{
			switch ( eGrade )
			{
				case Item.eGrade.Common:		return IconInvenSlotBackgroundCommon;
				case Item.eGrade.UnCommon:		return IconInvenSlotBackgroundUnCommon;
				case Item.eGrade.Superior:		return IconInvenSlotBackgroundSuperrior;
				case Item.eGrade.Rare:			return IconInvenSlotBackgroundRare;
				case Item.eGrade.Epic:			return IconInvenSlotBackgroundEpic;
				case Item.eGrade.Legendary:		return IconInvenSlotBackgroundLegendary;
				case Item.eGrade.Immortal:		return IconInvenSlotBackgroundImmortal;
			}

			return IconInvenSlotBackgroundCommon;
		}

		/// <summary>
		/// Lotto variant of the grade mapping, with the same Common fallback.
		/// </summary>
		public static string GetLottoBackgroundName( Item.eGrade eGrade )
		{
			switch ( eGrade )
			{
				case Item.eGrade.Common:		return IconLottoBackgroundCommon;
				case Item.eGrade.UnCommon:		return IconLottoBackgroundUnCommon;
				case Item.eGrade.Superior:		return IconLottoBackgroundSuperior;
				case Item.eGrade.Rare:			return IconLottoBackgroundRare;
				case Item.eGrade.Epic:			return IconLottoBackgroundEpic;
				case Item.eGrade.Legendary:		return IconLottoBackgroundLegendary;
				case Item.eGrade.Immortal:		return IconLottoBackgroundImmortal;
			}

			return IconLottoBackgroundCommon;
		}
	}

	public static class PromotionItemCode
	{
		/// <summary>
		/// Maps a target inventory type to the icon for its promotion item; types other than
		/// weapon, armor and rune stone get the normal weapon icon.
		/// </summary>
		public static eEquipType GetPromotionItemIcon(TableEnum.eTargetInventoryType eItemType)
		{
			switch (eItemType)
			{
				case TableEnum.eTargetInventoryType.Weapon:			return eEquipType.Const_Icon_Weapon_Normal;
				case TableEnum.eTargetInventoryType.Armor:			return eEquipType.Const_Icon_Armor;
				case TableEnum.eTargetInventoryType.RuneStone:		return eEquipType.Const_Icon_RuneStone;
			}
			
			return eEquipType.Const_Icon_Weapon_Normal;
		}
	}

	public static class DungeonIconName
	{
		public const string EliteDungeonIconName = "icon_dungeon_01";
		public const string WeeklyDugeonIconName = "icon_daily_dungeon_01";
		public const string PVPDungeonIconName = "icon_pvp_center_01";
		public const string RiftDungeonIconName = "icon_random_dungeon_01";
		public const string TranscendenceIconName = "icon_transcend_dungeon_01";

		/// <summary>
		/// Returns the icon for a dungeon mode; any mode not listed falls back to the elite dungeon
		/// icon.
		/// </summary>
		public static string GetDungeonIconName(TableEnum.eInGameMode stageType)
		{
			switch(stageType)
            {
				case TableEnum.eInGameMode.Ordeal: return EliteDungeonIconName;
				case TableEnum.eInGameMode.AccumulationDungeon: return WeeklyDugeonIconName;
				case TableEnum.eInGameMode.OccupationDungeon: return PVPDungeonIconName;
				case TableEnum.eInGameMode.TeleportDungeon: return RiftDungeonIconName;
				case TableEnum.eInGameMode.Transcendence: return TranscendenceIconName;
            }

			return EliteDungeonIconName;
		}
	}	
}
