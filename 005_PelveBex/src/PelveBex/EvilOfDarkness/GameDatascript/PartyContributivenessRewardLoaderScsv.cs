/*
 * Converts semicolon-separated text into PartyContributivenessReward records, one per line, and
 * delivers the list to the callback supplied at construction. Parse trims the whole text, splits
 * it on line feeds and sends each trimmed row to ParseRow, which appends a record for each row
 * with enough fields. After the loop the callback gets the complete list in row order.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PartyContributivenessRewardLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<PartyContributivenessReward> container);

        private PartyContributivenessRewardLoaderScsv.ParseCallback postCallback;

        public PartyContributivenessRewardLoaderScsv(PartyContributivenessRewardLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // For null or empty text the method returns before the callback, so no list reaches
            // it.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<PartyContributivenessReward> container = new System.Collections.Generic.List<PartyContributivenessReward>(rows.Length);

            foreach (string item in rows) {
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<PartyContributivenessReward> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Nine fields are required. Shorter rows add nothing, and extra trailing fields are
            // ignored.
            if (splittedText.Length < 9) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 9 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            PartyContributivenessReward parseObject = new PartyContributivenessReward();
            // Fields are read by position, so reordering columns in the data requires reordering
            // these lines too.
            parseObject.generalTypeCode = ParseInt(splittedText[index++]);
            parseObject.partyRewardGroupCode = ParseInt(splittedText[index++]);
            parseObject.partyUserCount = ParseInt(splittedText[index++]);
            parseObject.partyPlayRankType = ParseInt(splittedText[index++]);
            parseObject.combatRank = ParseInt(splittedText[index++]);
            // addExpRate is the only column parsed as a float; the others are integers.
            parseObject.addExpRate = ParseSingle(splittedText[index++]);
            parseObject.rewardCode = ParseInt(splittedText[index++]);
            parseObject.itemMinCount = ParseInt(splittedText[index++]);
            parseObject.itemMaxCount = ParseInt(splittedText[index++]);
            // Rows are appended without a duplicate check.
            container.Add(parseObject);
        }
    }
}
