/*
 * Reads semicolon-separated text into a list of MonsterStandardStatus rows, one per non-empty
 * line, and gives the list to the callback passed in at construction. Parse handles line splitting
 * and trimming, while ParseRow fills one row from 16 ordered columns: a level, then fifteen stats
 * read as floats. The callback is invoked once per Parse call, unless the text is null or empty.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     MonsterStandardStatusLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class MonsterStandardStatusLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<MonsterStandardStatus> container);

        /// <summary>
        /// Optional receiver of the parsed list. When null, the list is discarded after parsing.
        /// </summary>
        private ParseCallback postCallback;

        public MonsterStandardStatusLoaderScsv(ParseCallback postCallback)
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
            // Because the whole text was trimmed first, a trailing newline adds no empty final
            // line. The per-row Trim below handles '\r' from CRLF endings.
            var eachRows = combinedText.Split('\n');
            // The capacity is the number of lines, an upper bound on the rows actually added.
            var container = new List<MonsterStandardStatus>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<MonsterStandardStatus> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Lines with fewer than 16 fields are dropped without adding a row. A line with 17 or
            // more fields still loads its first 16.
            if (columns.Length < 16)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 16 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Each column read advances columnIndex by one, so reordering these statements remaps
            // the file's columns.
            var columnIndex = 0;
            var eachRow = new MonsterStandardStatus();
            eachRow.level = ParseInt(columns[columnIndex++]);
            // These fifteen stat columns use the same order as columns 6 to 20 in
            // MonsterLoaderScsv.
            eachRow.hp = ParseSingle(columns[columnIndex++]);
            eachRow.hpRegenerationPer5Sec = ParseSingle(columns[columnIndex++]);
            eachRow.stmChrg = ParseSingle(columns[columnIndex++]);
            eachRow.attkPow = ParseSingle(columns[columnIndex++]);
            eachRow.attkSpd = ParseSingle(columns[columnIndex++]);
            eachRow.crtRt = ParseSingle(columns[columnIndex++]);
            eachRow.ctrPow = ParseSingle(columns[columnIndex++]);
            eachRow.crtPowDecr = ParseSingle(columns[columnIndex++]);
            eachRow.dmgDecr = ParseSingle(columns[columnIndex++]);
            eachRow.dfsPow = ParseSingle(columns[columnIndex++]);
            eachRow.avdRt = ParseSingle(columns[columnIndex++]);
            eachRow.accr = ParseSingle(columns[columnIndex++]);
            eachRow.stReg = ParseSingle(columns[columnIndex++]);
            eachRow.mvSpd = ParseSingle(columns[columnIndex++]);
            eachRow.dkFrc = ParseSingle(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
