/*
 * Reads an encrypted bytes asset, decrypts it with AESEncrypt, decodes it as UTF-8 and hands the
 * text to the subclass's Parse. It also gives subclasses a family of cell parsers. Scalar parsers
 * treat an empty cell or the marker "NoData" as absent and return a default value. List parsers
 * split a cell on commas and parse every piece without that check. Callers choose Load, whose
 * source follows the manager's download mode, or LoadFromResources, which always reads the local
 * resource and quietly skips a missing asset.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using UnityEngine;
    using PelveBex.EvilOfDarkness.Encrypt;
    using PelveBex.EvilOfDarkness.Define;

    public abstract class LoaderScsv
    {
        /// <summary>
        /// Protected and empty; each subclass supplies the Parse step and any state it needs, such
        /// as AchievementLoaderScsv's callback.
        /// </summary>
        protected LoaderScsv()
        {
        }

        /// <summary>
        /// Receives the whole decrypted text in one call; the subclass decides how to split rows
        /// and cells and where the result goes.
        /// </summary>
        protected abstract void Parse(String text);

        /// <summary>
        /// Where the bytes come from depends on the manager's download mode. Any mode other than
        /// LocalResourceLoad reads the cached download, and LocalResourceLoad reads the bundled resource.
        /// </summary>
        public void Load(String filePath)
        {
            // The asset must exist in the chosen source and be a TextAsset. The as-cast gives null
            // otherwise, and reading dataScsv.bytes on null throws before Parse runs.
            TextAsset dataScsv = null;

            if (EodGameManager.Get.DataDownLoadType != eDataDownLoadType.LocalResourceLoad)
            {
                dataScsv = EodGameManager.Get.ResourceManager.LoadCacheResData(filePath, false, false) as TextAsset;
            }
            else
            {
                dataScsv = EodGameManager.Get.ResourceManager.GetResData(filePath, eResFileType.Bytes, false) as TextAsset;
            }

            // Decryption has to come before the UTF-8 decode, because the asset bytes go through
            // Decrypt first; decoding them first would hand Parse meaningless characters.
            Byte[] decryptByteArray = AESEncrypt.Decrypt(dataScsv.bytes);
            String text = System.Text.Encoding.UTF8.GetString(decryptByteArray);
            this.Parse(text);
        }

        public void LoadFromResources(String filePath)
        {
            TextAsset dataScsv = EodGameManager.Get.ResourceManager.LoadLocalResData(filePath, eResFileType.Bytes, false, false) as TextAsset;

            // Unlike Load, a missing local asset ends the call quietly, so Parse never runs and a
            // subclass callback is never invoked.
            if (dataScsv == null)
            {
                return;
            }

            Byte[] decryptByteArray = AESEncrypt.Decrypt(dataScsv.bytes);
            String text = System.Text.Encoding.UTF8.GetString(decryptByteArray);
            this.Parse(text);
        }

        /// <summary>
        /// Returns false for null, empty or whitespace-only text and for text that trims to exactly
        /// "NoData". String.Compare here is case-sensitive, so "nodata" counts as data.
        /// </summary>
        protected Boolean ExistData(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }

            String trimedText = text.Trim();

            if (String.Compare(trimedText, "NoData") == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Every scalar parser trims before calling ExistData, so the cell must not be null. Blank
        /// or "NoData" cells map to the type's default. Boolean.Parse accepts "true" or "false" in
        /// any case, while "1" throws FormatException.
        /// </summary>
        protected Boolean ParseBool(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return false;
            }

            return Boolean.Parse(trimedText);
        }

        /// <summary>
        /// List parsers return null, not an empty list, for a null or empty cell, and they don't
        /// recognise "NoData". That marker, or a whitespace-only cell, reaches the element parser
        /// and throws. For example, " true, False " gives [true, false].
        /// </summary>
        protected List<Boolean> ParseBoolList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Boolean> arrayList = new List<Boolean>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                Boolean element = Boolean.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected SByte ParseSByte(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            // An out-of-range value throws OverflowException rather than wrapping, e.g. "200" here
            // or "300" in ParseByte.
            return SByte.Parse(trimedText);
        }

        protected List<SByte> ParseSByteList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<SByte> arrayList = new List<SByte>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                SByte element = SByte.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected Byte ParseByte(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Byte.Parse(trimedText);
        }

        protected List<Byte> ParseByteList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Byte> arrayList = new List<Byte>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                Byte element = Byte.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected Int16 ParseShort(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Int16.Parse(trimedText);
        }

        protected List<Int16> ParseShortList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Int16> arrayList = new List<Int16>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                // A doubled comma such as "1,,2" yields an empty piece, and Int16.Parse("") throws
                // FormatException, so one bad cell aborts the whole Parse call.
                Int16 element = Int16.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected UInt16 ParseUShort(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return UInt16.Parse(trimedText);
        }

        protected List<UInt16> ParseUShortList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<UInt16> arrayList = new List<UInt16>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                UInt16 element = UInt16.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        /// <summary>
        /// Most integer columns go through here. A "NoData" or blank cell gives 0, so a caller sees
        /// no difference between an absent cell and a literal 0.
        /// </summary>
        protected Int32 ParseInt(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Int32.Parse(trimedText);
        }

        protected List<Int32> ParseIntList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Int32> arrayList = new List<Int32>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                // Example: "10, 20 ,30" splits into "10", " 20 " and "30", each trimmed and parsed
                // to give [10, 20, 30]; the list capacity is preset to the piece count.
                Int32 element = Int32.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected UInt32 ParseUInt(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return UInt32.Parse(trimedText);
        }

        protected List<UInt32> ParseUIntList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<UInt32> arrayList = new List<UInt32>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                UInt32 element = UInt32.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected Int64 ParseLong(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Int64.Parse(trimedText);
        }

        protected List<Int64> ParseLongList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Int64> arrayList = new List<Int64>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                Int64 element = Int64.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        /// <summary>
        /// Single and Double cells, and their lists, parse in the invariant culture, so "1.5" reads
        /// the same on a device whose decimal separator is a comma.
        /// </summary>
        protected Single ParseSingle(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Single.Parse(trimedText, CultureInfo.InvariantCulture);
        }

        protected List<Single> ParseSingleList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Single> arrayList = new List<Single>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                // Each piece is trimmed before parsing, so "1.5, 2" gives [1.5, 2.0]. A comma can
                // never act as a decimal separator here, because it has already split the cell.
                Single element = Single.Parse(rowTextToken.Trim(), CultureInfo.InvariantCulture);
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected Double ParseDouble(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Double.Parse(trimedText, CultureInfo.InvariantCulture);
        }

        protected List<Double> ParseDoubleList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Double> arrayList = new List<Double>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                Double element = Double.Parse(rowTextToken.Trim(), CultureInfo.InvariantCulture);
                arrayList.Add(element);
            }

            return arrayList;
        }

        /// <summary>
        /// Returns a boxed member found by name or numeric string with case ignored, or null for a
        /// blank or "NoData" cell. Casting that null to a concrete enum type throws, so a column
        /// read through such a cast needs a value in every row.
        /// </summary>
        protected Enum ParseEnum(String text, Type enumType)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return null;
            }

            return (Enum)Enum.Parse(enumType, trimedText, true);
        }

        protected List<Enum> ParseEnumList(String text, Type enumType)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Enum> arrayList = new List<Enum>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                // Pieces are matched with case ignored as well. An empty piece or a name not
                // defined in enumType throws ArgumentException.
                Enum element = (Enum)Enum.Parse(enumType, rowTextToken.Trim(), true);
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected String ParseString(String text)
        {
            String trimedText = text.Trim();
            // The literal marker '/n', quotes included, becomes a real newline before the absence
            // check: "Line1'/n'Line2" returns "Line1\nLine2". A bare /n without the quotes is left
            // unchanged.
            trimedText = trimedText.Replace("'/n'", "\n");

            if (!this.ExistData(trimedText))
            {
                // Blank or "NoData" cells read as String.Empty, never null.
                return String.Empty;
            }

            return trimedText;
        }

        protected List<String> ParseStringList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<String> arrayList = new List<String>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                // List elements skip the absence check: "a,,NoData" gives ["a", "", "NoData"], and
                // a comma inside a text cell always splits it.
                String element = rowTextToken.Trim();
                element = element.Replace("'/n'", "\n");
                arrayList.Add(element);
            }

            return arrayList;
        }

        protected DateTime ParseDateTime(String text)
        {
            // This is the only scalar parser that checks for null before trimming, so a null cell
            // gives DateTime.MinValue instead of throwing.
            if (String.IsNullOrEmpty(text))
            {
                return DateTime.MinValue;
            }

            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return DateTime.MinValue;
            }

            // DateTime.Parse gets no format provider, so it uses the device's current culture,
            // unlike ParseSingle and ParseDouble. A date such as "03/04" can therefore read
            // differently across locales.
            return DateTime.Parse(trimedText);
        }

        protected List<DateTime> ParseDateTimeList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<DateTime> arrayList = new List<DateTime>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                DateTime element = DateTime.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }

        /// <summary>
        /// Parses exactly like ParseInt, including 0 for a blank or "NoData" cell.
        /// </summary>
        protected Int32 ParseGeneralTypeCode(String text)
        {
            String trimedText = text.Trim();

            if (!this.ExistData(trimedText))
            {
                return 0;
            }

            return Int32.Parse(trimedText);
        }

        /// <summary>
        /// Splits, trims and fails exactly like ParseIntList.
        /// </summary>
        protected List<Int32> ParseGeneralTypeCodeList(String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            String trimedText = text.Trim();
            String[] rowTextTokens = trimedText.Split(new Char[] { ',' });
            List<Int32> arrayList = new List<Int32>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                Int32 element = Int32.Parse(rowTextToken.Trim());
                arrayList.Add(element);
            }

            return arrayList;
        }
    }
}
