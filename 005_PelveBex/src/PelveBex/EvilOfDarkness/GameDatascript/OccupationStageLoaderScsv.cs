/*
 * Builds a list of OccupationStage rows from semicolon-separated text and passes it to the
 * callback given at construction. Parse handles line splitting and trimming, and ParseRow fills
 * one stage from 23 ordered columns, reading most as ints and three as floats. Blank lines and
 * lines with fewer than 23 fields are skipped. Null or empty text returns before the callback is
 * reached.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OccupationStageLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class OccupationStageLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OccupationStage> container);

        /// <summary>
        /// Receiver of the parsed list; it may be null, in which case the list is discarded.
        /// </summary>
        private ParseCallback postCallback;

        public OccupationStageLoaderScsv(ParseCallback postCallback)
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
            // Splits on '\n' only; the per-row Trim strips '\r' from CRLF line endings.
            var eachRows = combinedText.Split('\n');
            var container = new List<OccupationStage>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Runs once with all accepted rows, which may be none.
                postCallback(container);
            }           
        }

        private void ParseRow(List<OccupationStage> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // A stage line needs at least 23 fields. A line one field short is skipped entirely,
            // and fields past the 23rd are ignored.
            if (columns.Length < 23)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 23 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // columnIndex advances with every read, so each statement's position fixes which
            // column it takes. Inserting a column in the file means inserting a statement at the
            // same position.
            var columnIndex = 0;
            var eachRow = new OccupationStage();
            eachRow.generalTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.stageType = ParseInt(columns[columnIndex++]);
            eachRow.partyUserCount = ParseInt(columns[columnIndex++]);
            eachRow.occupationType = ParseInt(columns[columnIndex++]);
            // Columns 5 and 6, the attack and defence ratios, are read as floats. So is column 15,
            // limitTimeSecond. Every other column is read as an int.
            eachRow.atkRatio = ParseSingle(columns[columnIndex++]);
            eachRow.defRatio = ParseSingle(columns[columnIndex++]);
            eachRow.stageExp = ParseInt(columns[columnIndex++]);
            eachRow.guardianExp = ParseInt(columns[columnIndex++]);
            eachRow.stageGold = ParseInt(columns[columnIndex++]);
            eachRow.autoConnectionSkillGold = ParseInt(columns[columnIndex++]);
            eachRow.bgmIndex = ParseInt(columns[columnIndex++]);
            // The opening and closing hours are two separate integer columns, the 12th and the
            // 13th.
            eachRow.occupationOpenHour = ParseInt(columns[columnIndex++]);
            eachRow.occupationCloseHour = ParseInt(columns[columnIndex++]);
            eachRow.startDelay = ParseInt(columns[columnIndex++]);
            eachRow.limitTimeSecond = ParseSingle(columns[columnIndex++]);
            eachRow.recommendLevelMin = ParseInt(columns[columnIndex++]);
            eachRow.recommendLevelMax = ParseInt(columns[columnIndex++]);
            eachRow.partyRewardGroupCode = ParseInt(columns[columnIndex++]);
            eachRow.entryCostType = ParseInt(columns[columnIndex++]);
            eachRow.entryCostAmount = ParseInt(columns[columnIndex++]);
            eachRow.stageDescriptionKey = ParseInt(columns[columnIndex++]);
            eachRow.nameTextKey = ParseInt(columns[columnIndex++]);
            eachRow.autoSkillCost = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
