/*
 * Parses semicolon-separated text into OptionBase rows and passes the list to the constructor's
 * callback. Parse splits the trimmed text into trimmed lines. ParseRow reads four columns: a text
 * code kept as a string, an option code, an eOptionDataType enum and a group code. Blank or short
 * lines produce no row.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OptionBaseLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class OptionBaseLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OptionBase> container);

        /// <summary>
        /// May be null, in which case the parsed list goes nowhere.
        /// </summary>
        private ParseCallback postCallback;

        public OptionBaseLoaderScsv(ParseCallback postCallback)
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
            // Splits on '\n'; each line's Trim removes a CRLF '\r'.
            var eachRows = combinedText.Split('\n');
            var container = new List<OptionBase>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<OptionBase> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Needs four fields; fewer skips the line, and extras are ignored.
            if (columns.Length < 4)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            var columnIndex = 0;
            var eachRow = new OptionBase();
            // The first column is read with ParseString, unlike the numeric columns after it.
            eachRow.textCode = ParseString(columns[columnIndex++]);
            eachRow.optionCode = ParseInt(columns[columnIndex++]);
            eachRow.dataType = (eOptionDataType)ParseEnum(columns[columnIndex++], typeof(eOptionDataType));
            eachRow.optionGroupCode = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
