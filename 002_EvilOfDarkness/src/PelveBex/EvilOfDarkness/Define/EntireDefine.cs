/*
 * Gathers the constants, enumerations and small predicates shared by data-script handling and item
 * logic. Datascript maps between file extensions and format display names, and fixes column index,
 * delimiter and precision constants. Item defines the grade ladder with its many alias names, plus
 * guardian stone slot and enhancement bounds. It also sorts eEquipType values into equipment,
 * armor, accessory, weapon and worth groups, and each Get*Types array lists the same members as
 * the matching Is* check.
 */
using System;

namespace PelveBex.EvilOfDarkness.Define
{
    public static class Datascript
    {
        public const string	NoDataField = "NoData";

        public static class FileFormat
        {
            public static class Extensions
            {
                /// <summary>
                /// Each extension includes its leading dot, so compare it with values that also
                /// carry the dot, such as those from Path.GetExtension, not with bare suffixes.
                /// </summary>
                public const string Text = ".txt";
				public const string XML = ".xml";
				public const string ExcelXLS = ".xls";
				public const string ExcelXLSX = ".xlsx";
				public const string LibreOfficeCalc = ".ods";
				public const string CSharp = ".cs";
				public const string SQL = ".sql";
				public const string Unity3DMeta = ".meta";
				public const string Bytes = ".bytes";
            }

            public static class Names
            {
                public const string Text = "Text";
				public const string XML = "XML";
				public const string ExcelXLS = "Microsoft Excel 2003";
				public const string ExcelXLSX = "Microsoft Excel 2007";
				public const string CSharp = "C#";
                public const string MySQL = "MySQL";
				public const string Unity3DMeta = "Unity3D Engine Meta File";
            }
            
            /// <summary>
            /// Matches exactly and with case on one of the six names that have an extension. Any
            /// other input returns string.Empty, including Names.MySQL and null, since a null
            /// string matches no case.
            /// </summary>
            public static string NameToExtension(string name)
            {
                string extension = string.Empty;
                switch (name)
				{
					case Names.Text:
						extension = Extensions.Text;
						break;
					case Names.XML:
						extension = Extensions.XML;
						break;
					case Names.ExcelXLS:
						extension = Extensions.ExcelXLS;
						break;
					case Names.ExcelXLSX:
						extension = Extensions.ExcelXLSX;
						break;
					case Names.CSharp:
						extension = Extensions.CSharp;
						break;
					case Names.Unity3DMeta:
						extension = Extensions.Unity3DMeta;
						break;
				}
                return extension;
            }

			/// <summary>
			/// Inverse of NameToExtension over the same six pairs, so a round trip returns the
			/// input. Extensions such as .ods, .sql or .bytes, or an uppercase .TXT, map to
			/// string.Empty.
			/// </summary>
			public static string ExtensionToName(string extension)
            {
                string name = string.Empty;
                switch (extension)
				{
					case Extensions.Text:
						name = Names.Text;
						break;
					case Extensions.XML:
						name = Names.XML;
						break;
					case Extensions.ExcelXLS:
						name = Names.ExcelXLS;
						break;
					case Extensions.ExcelXLSX:
						name = Names.ExcelXLSX;
						break;
					case Extensions.CSharp:
						name = Names.CSharp;
						break;
					case Extensions.Unity3DMeta:
						name = Names.Unity3DMeta;
						break;
				}
                return name;
            }
        }

		public static class ColumnIndex
		{
			public const int Read = 0;
			public const int Comment = 1;
		}

		public static class Delimeters
		{
			public const char TypeElement = ':';
			public const char Variable = ',';
		}

		public static class Precision
		{
			public const int PointForSingle = 3;
			public const int PointForDouble = 6;
            public const int PointForPercent = 3;
		}

		public enum eSourceFileFormat
		{
			None	= 0,
			C		= 1,
			CPlusPlus = 2,
			Java	= 3,
			CSharp	= 4,
		}

		public enum eDatasheetFormat
		{
			None				= 0,
			Excel				= 1,
            Excel2003XML        = 2,
			LibreOfficeCalc	= 3,
		}

		public enum eDatascriptFormat
		{
			None	= 0,
			SCSV	= 1,
			XML		= 2,
            MySQL   = 3,
            EXCEL   = 4,
            JSON    = 5,
		}
	}
    
    public static class Item
    {
        /// <summary>
        /// Only Normal through Immortal (1 to 7) form the ladder that IsValidGrade and GetNextGrade
        /// use. Epic and every value from 9 up lie outside it. Length is 8 because it adds First
        /// (1) to Immortal (7). Aliases share values, so Enum.ToString on such a value may return
        /// any of its names; compare values, not names.
        /// </summary>
        public enum eGrade
        {
            None        = 0,

            Normal      = 1,
            Superior    = 2,
            Rare        = 3,
            Unique      = 4,
            Heroic      = 5,
            Legendary   = 6,
            Immortal   = 7,

            First       = Normal,
            Last        = Immortal,
            Length      = Immortal + First,

            Invalid     = -1,
            Epic = 9,
            Common = 10,
            LORVITOR = 11,
            Magic = 12,
            UNCOMMON = 13,
            ETERNAL = 14,
            MYSTIC = 15,
            StoneRuneStone1 = 16,
            StoneRuneStone2 = 17,
            StoneRuneStone3 = 18,
            StoneRuneStone4 = 19,
            StoneRuneStone5 = 20,
            StoneRuneStone6 = 21,
            Fine = 22,
            Grade0 = 23,
            Grade1 = 24,
            Grade2 = 25,
            Grade3 = 26,
            Grade4 = 27,
            Grade5 = 28,
            Grade6 = 29,
            Junk = 30,
            MYTH = 31,
            N = 32,
            Qliphoth = 33,
            SPECIAL = 34,
            SS = 35,
            SSS = 36,
            eBlue = 37,
            eDark = 38,
            eGold = 39,
            ePurple = 40,
            eRed = 41,
            White = 42,
            // names callers use for the members above
            normal = Normal,
            NORMAL = Normal,
            eNormal = Normal,
            RARE = Rare,
            UNIQUE = Unique,
            eGrade_Unique = Unique,
            Legend = Legendary,
            LEGEND = Legendary,
            LEGENDARY = Legendary,
            eGrade_Legendary = Legendary,
            EPIC = Epic,
            eEpic = Epic,
            eGrade_Epic = Epic,
            COMMON = Common,
            eGrade_Common = Common,
            UnCommon = UNCOMMON,
            Uncommon = UNCOMMON,
            eGrade_Uncommon = UNCOMMON,
            Myth = MYTH,
            eMyth = MYTH,
            Hero = Heroic,
            eGrade_Super = Superior,
            eGrade_LorvitorItem = LORVITOR,
            Magical = Magic,
            GENERAL = Normal,
            Blue = eBlue,
            Purple = ePurple,
            Red = eRed,
            Gold = eGold,
        };

        public enum eOptionChangeType
        {
            None = 0,

            InProgress = 1,
            Type1 = 2,
            Type2 = 3,
            Single = 4,
        }

        /// <summary>
        /// Slots are indexed 0 to 2, so SlotCapacity is 3, and changing SlotIndexMaximum moves the
        /// capacity with it.
        /// </summary>
        public static class GuardianStone
        {
            public const int SlotIndexMinimum = 0;
            public const int SlotIndexMaximum = 2;
            public const int SlotCapacity = SlotIndexMaximum + 1;
        }

        /// <summary>
        /// Zero marks an item id that refers to no item, and IsValid below tests against it.
        /// </summary>
        public const UInt64 InvalidID = 0ul;

        /// <summary>
        /// Enhancement levels run from 0 to 20, both ends included.
        /// </summary>
        public const int EnhanceLevelMin = 0;
        public const int EnhanceLevelMax = 20;

        public static bool IsValid(ulong value) { return (value != InvalidID); }

        /// <summary>
        /// Enum.Parse accepts a member name or a numeric string and throws on anything it cannot
        /// map. The one-argument form ignores case.
        /// </summary>
        public static eEquipType ParseItemType(string value) { return (eEquipType)Enum.Parse(typeof(eEquipType), value, true); }
        public static eEquipType ParseItemType(string value, bool ignoreCase) { return (eEquipType)Enum.Parse(typeof(eEquipType), value, ignoreCase); }

        /// <summary>
        /// Relies on the declared numeric order of eEquipType: every value from Weapon through
        /// Necklace, both included, counts as equipment. A member declared between them joins the
        /// group.
        /// </summary>
        public static bool IsEquipment(eEquipType itemType)
        {
            if (itemType < eEquipType.Weapon || eEquipType.Necklace < itemType) return false;
            
            return true;
        }

        /// <summary>
        /// True only for values above eEquipType.Length, so every member up to and including Length
        /// is excluded.
        /// </summary>
        public static bool IsWorth(eEquipType itemType)
        {
            if (itemType <= eEquipType.Length) return false;

            return true;
        }

        public static bool IsConsume(eEquipType itemType) { return itemType == eEquipType.Consume; }

        /// <summary>
        /// True only for Gold, Gem, Ticket, Trophy, GuildCoin, RiftKeystone or Ruby.
        /// </summary>
        public static bool IsCoreWorth(eEquipType itemType)
        {
            var gold = (itemType == eEquipType.Gold);
            var gem = (itemType == eEquipType.Gem);
            var ticket = (itemType == eEquipType.Ticket);
            var trophy = (itemType == eEquipType.Trophy);
            var guildcoin = (itemType == eEquipType.GuildCoin);
            var key = (itemType == eEquipType.RiftKeystone);
            var ruby = (itemType == eEquipType.Ruby);

            if (!gold && !gem && !ticket && !trophy && !guildcoin && !key && !ruby) return false;

            return true;
        }

        public static bool IsWeapon(eEquipType itemType)
        {
            if (itemType != eEquipType.Weapon) return false;

            return true;
        }

        /// <summary>
        /// Each call allocates a new array, so a caller may change it freely. The listed members
        /// match those IsWeapon accepts, just as the armor and accessory pairs below match their
        /// checks.
        /// </summary>
        public static void GetWeaponTypes(out eEquipType[] itemTypes)
        {
            itemTypes = new eEquipType[]{eEquipType.Weapon};
        }

        public static bool IsArmor(eEquipType itemType)
        {
            var head    = (itemType == eEquipType.Head);
            var body    = (itemType == eEquipType.Body);
            var glove   = (itemType == eEquipType.Glove);
            var pants   = (itemType == eEquipType.Pants);
            var shoes   = (itemType == eEquipType.Shoes);

            if (!head && !body && !glove && !pants && !shoes) return false;

            return true;
        }

        public static void GetArmorTypes(out eEquipType[] itemTypes)
        {
            itemTypes = new eEquipType[]{eEquipType.Head, eEquipType.Body, eEquipType.Glove, eEquipType.Pants, eEquipType.Shoes};
        }

        public static bool IsAccessory(eEquipType itemType)
        {
            var necklace    = (itemType == eEquipType.Necklace);
            var ring        = (itemType == eEquipType.Ring);
            var armlet      = (itemType == eEquipType.Armlet);
            var earring      = (itemType == eEquipType.Earring);

            if (!necklace && !ring && !armlet && !earring) return false;

            return true;
        }

        public static void GetAccessoryTypes(out eEquipType[] itemTypes)
        {
            itemTypes = new eEquipType[]{eEquipType.Necklace, eEquipType.Ring, eEquipType.Armlet, eEquipType.Earring};
        }

        /// <summary>
        /// Casting to int lets values outside the declared members, such as (eGrade)100, fail the
        /// same range check.
        /// </summary>
        public static bool IsValidGrade(eGrade grade) 
        {
            const int first = (int)eGrade.First;
            const int last = (int)eGrade.Last;

            var gradeValue = (int)grade;
            if (gradeValue < first || gradeValue > last) return false;

            return true;
        } 

        /// <summary>
        /// Steps one rung up the ladder: Rare (3) gives Unique (4). Immortal (7) gives 8, which
        /// fails IsValidGrade, so both the top grade and any invalid input return None.
        /// </summary>
        public static eGrade GetNextGrade(eGrade grade) 
        {
            if (IsValidGrade(grade) == false) return eGrade.None;

            var currentGradeValue = ((int)grade + 1);

            var nextGrade = (eGrade)currentGradeValue;
            if (IsValidGrade(nextGrade) == false) return eGrade.None;

            return nextGrade;
        } 
    }
}
