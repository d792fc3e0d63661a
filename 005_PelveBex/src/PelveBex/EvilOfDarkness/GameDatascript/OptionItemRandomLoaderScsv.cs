/*
 * Turns semicolon-separated text, one record per line, into OptionItemRandom entries grouped by
 * optionRandomGroupId, then hands the finished list to the callback given at construction. Parse
 * splits the text into rows and passes each trimmed row to ParseRow. ParseRow either appends a new
 * group entry to the shared list or adds a Group to an existing one. The callback runs once, after
 * every row has been handled.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class OptionItemRandomLoaderScsv : LoaderScsv
    {
        /// <summary>
        /// Receives the whole list once at the end of Parse; the list is a local of Parse, so the
        /// loader holds no reference to it afterwards.
        /// </summary>
        public delegate void ParseCallback(System.Collections.Generic.List<OptionItemRandom> container);

        /// <summary>
        /// May be null, in which case the parsed list is built and then discarded.
        /// </summary>
        private OptionItemRandomLoaderScsv.ParseCallback postCallback;

        public OptionItemRandomLoaderScsv(OptionItemRandomLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty input returns before the callback, so nothing is delivered. Text made
            // only of whitespace still reaches the callback, with an empty list.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<OptionItemRandom> container = new System.Collections.Generic.List<OptionItemRandom>(rows.Length);

            foreach (string item in rows) {
                // Trimming each row removes the carriage return that Windows line endings leave
                // after splitting on '\n'.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<OptionItemRandom> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Rows with fewer than nine fields are dropped without adding anything, and fields
            // past the ninth are ignored.
            if (splittedText.Length < 9) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 9 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            long optionRandomGroupId = ParseLong(splittedText[index++]);
            int optionDivision = ParseInt(splittedText[index++]);
            int optionRank = ParseInt(splittedText[index++]);
            int optionAdjustType = ParseInt(splittedText[index++]);
            int optionDataType = ParseInt(splittedText[index++]);
            float optionValueMin = ParseSingle(splittedText[index++]);
            float optionValueMax = ParseSingle(splittedText[index++]);
            float interval = ParseSingle(splittedText[index++]);
            int optionRate = ParseInt(splittedText[index++]);

            // A linear search runs for every row, so rows sharing a group id collapse into one
            // entry. For example, two rows with id 5 give one OptionItemRandom whose groupList
            // holds both rows.
            OptionItemRandom matchedItem = System.Linq.Enumerable.FirstOrDefault(container, delegate(OptionItemRandom target) { return target.optionRandomGroupId == optionRandomGroupId ? true : false; });
            if (matchedItem == null) {
                matchedItem = new OptionItemRandom();
                matchedItem.optionRandomGroupId = optionRandomGroupId;
                container.Add(matchedItem);
            }

            // An entry created just above has no list yet, so one is made here before the lookup.
            if (matchedItem.groupList == null) {
                matchedItem.groupList = new System.Collections.Generic.List<OptionItemRandom.Group>();
            }
    
            // A Group is added only if no existing Group matches all eight values, with floats
            // compared exactly. An exact duplicate row therefore adds nothing.
            OptionItemRandom.Group matchedSubItem = System.Linq.Enumerable.FirstOrDefault(matchedItem.groupList, delegate(OptionItemRandom.Group target) { return target.optionDivision == optionDivision && target.optionRank == optionRank && target.optionAdjustType == optionAdjustType && target.optionDataType == optionDataType && target.optionValueMin == optionValueMin && target.optionValueMax == optionValueMax && target.interval == interval && target.optionRate == optionRate ? true : false; });
            if (matchedSubItem == null) {
                matchedSubItem = new OptionItemRandom.Group();
                matchedSubItem.optionDivision = optionDivision;
                matchedSubItem.optionRank = optionRank;
                matchedSubItem.optionAdjustType = optionAdjustType;
                matchedSubItem.optionDataType = optionDataType;
                matchedSubItem.optionValueMin = optionValueMin;
                matchedSubItem.optionValueMax = optionValueMax;
                matchedSubItem.interval = interval;
                matchedSubItem.optionRate = optionRate;
                matchedItem.groupList.Add(matchedSubItem);
            }
        }
    }
}
