/*
 * Reads PassiveSkill records from semicolon-separated text, one per line, and passes the collected
 * list to the callback given at construction. Parse trims the text, splits it on line feeds and
 * gives each trimmed row to ParseRow, which appends one record per row with enough fields. The
 * callback runs once after every row is handled.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PassiveSkillLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<PassiveSkill> container);

        private PassiveSkillLoaderScsv.ParseCallback postCallback;

        public PassiveSkillLoaderScsv(PassiveSkillLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty input returns early, so the callback is not invoked.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<PassiveSkill> container = new System.Collections.Generic.List<PassiveSkill>(rows.Length);

            foreach (string item in rows) {
                // Trimming each row strips a trailing '\r' from CRLF text, and empty rows are
                // skipped in ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<PassiveSkill> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Twelve fields are required. Rows with fewer are skipped, and columns beyond the
            // twelfth are ignored.
            if (splittedText.Length < 12) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 12 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            PassiveSkill parseObject = new PassiveSkill();
            // The first ten columns are read as integers in this fixed order.
            parseObject.skillCode = ParseInt(splittedText[index++]);
            parseObject.skillNameTextCode = ParseInt(splittedText[index++]);
            parseObject.skillDescTextCode = ParseInt(splittedText[index++]);
            parseObject.characterCode = ParseInt(splittedText[index++]);
            parseObject.iconImageCode = ParseInt(splittedText[index++]);
            parseObject.openLevel = ParseInt(splittedText[index++]);
            parseObject.skillLevelLimit = ParseInt(splittedText[index++]);
            parseObject.needSkillPointType = ParseInt(splittedText[index++]);
            parseObject.needSkillPoint = ParseInt(splittedText[index++]);
            parseObject.optionCode = ParseInt(splittedText[index++]);
            // The last two columns are parsed as floats.
            parseObject.optionBaseValue = ParseSingle(splittedText[index++]);
            parseObject.optionUpAdd = ParseSingle(splittedText[index++]);
            // Each valid row becomes a separate entry, so repeated skill codes stay as repeated
            // entries.
            container.Add(parseObject);
        }
    }
}
