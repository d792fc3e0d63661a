/*
 * Turns semicolon-separated text into a list of Mission rows and passes that list to the callback
 * given at construction. Parse splits the text into lines, and ParseRow turns each non-empty line
 * into one Mission, reading it column by column. The callback receives the list once, after the
 * last line has been read.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     MissionLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class MissionLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<Mission> container);

        /// <summary>
        /// Receives the finished list. It may be null; parsing still runs, but the result is then
        /// dropped.
        /// </summary>
        private ParseCallback postCallback;

        public MissionLoaderScsv(ParseCallback postCallback)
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
            // Splitting on '\n' alone leaves a '\r' at the end of each CRLF line, which the
            // per-row Trim below removes.
            var eachRows = combinedText.Split('\n');
            // Sized to the line count as an upper bound, since blank or short lines add no row.
            var container = new List<Mission>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            // Runs whenever the text was non-empty, even with an empty list. For example, text of
            // only spaces trims to "", splits into one blank line and yields zero rows.
            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<Mission> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Lines with fewer than 12 fields are skipped. Fields past the twelfth are ignored, so
            // "1;2;...;12;extra" still loads.
            if (columns.Length < 12)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 12 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Each read advances columnIndex, so the order of these assignments is the file's
            // column order. Moving one line shifts every field after it.
            var columnIndex = 0;
            var eachRow = new Mission();
            eachRow.generalTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.periodType = (eMissionPeriodType)ParseEnum(columns[columnIndex++], typeof(eMissionPeriodType));
            eachRow.missionType = ParseInt(columns[columnIndex++]);
            eachRow.subMissionType = ParseInt(columns[columnIndex++]);
            eachRow.clearType = ParseInt(columns[columnIndex++]);
            eachRow.clearValue = ParseInt(columns[columnIndex++]);
            eachRow.rewardTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.rewardCount = ParseInt(columns[columnIndex++]);
            eachRow.equipType = (eEquipType)ParseEnum(columns[columnIndex++], typeof(eEquipType));
            eachRow.nameTextKey = ParseInt(columns[columnIndex++]);
            eachRow.descriptionTextCode = ParseInt(columns[columnIndex++]);
            eachRow.iconImageCode = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
