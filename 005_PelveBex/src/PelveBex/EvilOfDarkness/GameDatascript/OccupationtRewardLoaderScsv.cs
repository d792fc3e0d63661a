/*
 * Parses semicolon-separated text into OccupationtReward rows and delivers the list to the
 * constructor's callback. It uses the same nine-integer column layout as
 * OccupationRewardLoaderScsv. Parse splits and trims the lines, and ParseRow maps each non-empty
 * line onto one row.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OccupationtRewardLoaderScsv
    /// </summary> 
    public sealed class OccupationtRewardLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OccupationtReward> container);

        /// <summary>
        /// May be null; the parsed list is then not passed on.
        /// </summary>
        private ParseCallback postCallback;

        public OccupationtRewardLoaderScsv(ParseCallback postCallback)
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
            // The outer Trim removes leading and trailing blank lines. Inner blank lines are
            // skipped in ParseRow.
            var eachRows = combinedText.Split('\n');
            var container = new List<OccupationtReward>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                // Trimming each line strips '\r' from CRLF files before the fields are split.
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Called once at the end of Parse, including when the list is empty.
                postCallback(container);
            }           
        }

        private void ParseRow(List<OccupationtReward> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Fewer than nine fields skips the line. For example, "1;2;3;4;5;6;7;8" adds nothing,
            // while any extra fields after the ninth are ignored.
            if (columns.Length < 9)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 9 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // The fields are read strictly left to right through columnIndex, so statement order
            // defines the column mapping.
            var columnIndex = 0;
            var eachRow = new OccupationtReward();
            eachRow.rewardGeneralCode = ParseInt(columns[columnIndex++]);
            eachRow.occupationType = ParseInt(columns[columnIndex++]);
            eachRow.winCount = ParseInt(columns[columnIndex++]);
            eachRow.winCountMinRange = ParseInt(columns[columnIndex++]);
            eachRow.winCountMaxRange = ParseInt(columns[columnIndex++]);
            eachRow.nameTextKey = ParseInt(columns[columnIndex++]);
            eachRow.seasonGemReward = ParseInt(columns[columnIndex++]);
            eachRow.seasonItemRewardGtc = ParseInt(columns[columnIndex++]);
            eachRow.seasonItemRewardCount = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
