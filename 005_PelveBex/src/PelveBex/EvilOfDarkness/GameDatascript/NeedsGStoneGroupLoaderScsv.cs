/*
 * Reads two-column semicolon-separated lines into NeedsGStoneGroup rows and delivers the list to
 * the constructor's callback. Parse splits and trims the lines, and ParseRow turns each non-empty
 * line into a row of a type code and an upgrade level. Null or empty text returns before any
 * callback.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     NeedsGStoneGroupLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class NeedsGStoneGroupLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<NeedsGStoneGroup> container);

        private ParseCallback postCallback;

        public NeedsGStoneGroupLoaderScsv(ParseCallback postCallback)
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
            // The '\r' of CRLF line endings survives this split and is removed by the per-row Trim
            // below.
            var eachRows = combinedText.Split('\n');
            var container = new List<NeedsGStoneGroup>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Fires with the full list, possibly empty, once every line has been visited.
                postCallback(container);
            }           
        }

        private void ParseRow(List<NeedsGStoneGroup> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // A line needs at least two fields. "4" alone is skipped, while "4;2;9" loads 4 and 2
            // and ignores the 9.
            if (columns.Length < 2)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 2 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Example: the line "4;2" yields gStoneTypeCode 4 and gStoneUpgradeLevel 2.
            var columnIndex = 0;
            var eachRow = new NeedsGStoneGroup();
            eachRow.gStoneTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.gStoneUpgradeLevel = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
