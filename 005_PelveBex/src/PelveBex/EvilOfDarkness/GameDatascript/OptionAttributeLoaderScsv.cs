/*
 * Turns semicolon-separated text into OptionAttribute rows and hands the list to the callback
 * given at construction. Parse trims the text, splits it into lines and trims each one. ParseRow
 * reads 14 ordered columns, using ParseLong, ParseInt or ParseSingle per field, into one
 * OptionAttribute. The callback runs once per Parse call, and not at all for null or empty input.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OptionAttributeLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class OptionAttributeLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OptionAttribute> container);

        /// <summary>
        /// Null is allowed; parsing then produces a list that is not delivered.
        /// </summary>
        private ParseCallback postCallback;

        public OptionAttributeLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var combinedText = text.Trim();
            // A trailing newline was already trimmed away, so it yields no empty last line; the
            // '\r' of CRLF lines is trimmed per row.
            var eachRows = combinedText.Split('\n');
            var container = new List<OptionAttribute>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<OptionAttribute> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Lines with fewer than 14 fields are skipped. Lines with more load their first 14
            // fields.
            if (columns.Length < 14)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 14 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Columns are read in order via columnIndex, so the statements below fix the file's
            // column layout.
            var columnIndex = 0;
            var eachRow = new OptionAttribute();
            // The attribute id, the condition and the two group columns, at positions 1, 3, 5 and
            // 6, are read with ParseLong rather than ParseInt.
            eachRow.optionAttributeId = ParseLong(columns[columnIndex++]);
            eachRow.optionDivision = ParseInt(columns[columnIndex++]);
            eachRow.optionCondition = ParseLong(columns[columnIndex++]);
            eachRow.optionOverlab = ParseInt(columns[columnIndex++]);
            eachRow.ignoreOptionGroup = ParseLong(columns[columnIndex++]);
            eachRow.removeOptionGroup = ParseLong(columns[columnIndex++]);
            eachRow.optionApplyRate = ParseInt(columns[columnIndex++]);
            // The delay and timer columns, 8 and 9, and the value range columns, 12 and 13, are
            // read as floats.
            eachRow.optDelay = ParseSingle(columns[columnIndex++]);
            eachRow.optTimer = ParseSingle(columns[columnIndex++]);
            eachRow.optionAdjustType = ParseInt(columns[columnIndex++]);
            eachRow.optionValueType = ParseInt(columns[columnIndex++]);
            eachRow.optionValueMin = ParseSingle(columns[columnIndex++]);
            eachRow.optionValueMax = ParseSingle(columns[columnIndex++]);
            eachRow.appplyHitTimes = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
