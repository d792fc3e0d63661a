/*
 * Builds a list of PVPRanking records from semicolon-separated text, one record per line, and
 * passes it to the callback given at construction. Parse trims the text, splits it into rows and
 * hands each trimmed row to ParseRow. ParseRow appends one object per row that has enough fields.
 * The callback fires once, after all rows are processed.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PVPRankingLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<PVPRanking> container);

        private PVPRankingLoaderScsv.ParseCallback postCallback;

        public PVPRankingLoaderScsv(PVPRankingLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty input skips the callback entirely, while whitespace-only input yields
            // an empty list.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<PVPRanking> container = new System.Collections.Generic.List<PVPRanking>(rows.Length);

            foreach (string item in rows) {
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<PVPRanking> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Eleven columns are required. A row with fewer adds nothing, and anything after the
            // eleventh column is ignored.
            if (splittedText.Length < 11) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 11 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            PVPRanking parseObject = new PVPRanking();
            // Columns are consumed strictly in this order, so the data file's column order must
            // match these assignments one for one. All eleven are read as integers.
            parseObject.rewardGeneralCode = ParseInt(splittedText[index++]);
            parseObject.rankGrade = ParseInt(splittedText[index++]);
            parseObject.nameTextKey = ParseInt(splittedText[index++]);
            parseObject.minCount = ParseInt(splittedText[index++]);
            parseObject.maxCount = ParseInt(splittedText[index++]);
            parseObject.minRate = ParseInt(splittedText[index++]);
            parseObject.maxRate = ParseInt(splittedText[index++]);
            parseObject.seasonGemReward = ParseInt(splittedText[index++]);
            parseObject.seasonItemRewardGtc = ParseInt(splittedText[index++]);
            parseObject.seasonItemRewardCount = ParseInt(splittedText[index++]);
            parseObject.iconImageCode = ParseInt(splittedText[index++]);
            // Rows are appended as-is with no duplicate check, preserving file order.
            container.Add(parseObject);
        }
    }
}
