/*
 * Builds a list of Monster rows from semicolon-separated text and hands it to the callback
 * supplied at construction. Parse trims the text, splits it into lines and feeds each trimmed line
 * to ParseRow. ParseRow fills one Monster from 20 positional columns: five identifying values
 * first, then fifteen stats read as floats. The callback fires once, after all lines are read, and
 * is skipped when the text is null or empty.
 */
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.TableEnum;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     MonsterLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class MonsterLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<Monster> container);

        /// <summary>
        /// May be null. The list is then built but not delivered anywhere.
        /// </summary>
        private ParseCallback postCallback;

        public MonsterLoaderScsv(ParseCallback postCallback)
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
            // The outer Trim drops a trailing newline, so the split yields no empty last line.
            // Inner blank lines still occur and are skipped in ParseRow.
            var eachRows = combinedText.Split('\n');
            var container = new List<Monster>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                // Per-row Trim strips the '\r' left by CRLF line endings, plus any spaces around
                // the line.
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<Monster> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Rows with fewer than 20 fields are skipped, so a row missing its last column is lost
            // entirely. Rows with more than 20 fields load, and the extra fields are ignored.
            if (columns.Length < 20)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 20 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Columns are consumed strictly in order through columnIndex, so these lines must
            // match the file's column order exactly.
            var columnIndex = 0;
            var eachRow = new Monster();
            eachRow.generalTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.targetTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.nameTextKey = ParseInt(columns[columnIndex++]);
            eachRow.monsterGradeType = (eMonsterGrade)ParseEnum(columns[columnIndex++], typeof(eMonsterGrade));
            eachRow.randomMonsterLevelPart = ParseInt(columns[columnIndex++]);
            // From here to the end, all 15 columns are read as floats, in the same stat order that
            // MonsterStandardStatusLoaderScsv uses after its level column.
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
