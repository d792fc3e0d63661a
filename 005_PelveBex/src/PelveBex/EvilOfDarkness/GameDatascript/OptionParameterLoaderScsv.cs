/*
 * Reads OptionParameter records from semicolon-separated text, one per line, and delivers the
 * resulting list through the callback passed to the constructor. Parse trims the text, splits it
 * on line feeds and gives each trimmed row to ParseRow, which appends one object per valid row.
 * The callback is then invoked once with the full list.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class OptionParameterLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<OptionParameter> container);

        private OptionParameterLoaderScsv.ParseCallback postCallback;

        public OptionParameterLoaderScsv(OptionParameterLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty text returns before the callback runs, so no list is delivered in that
            // case.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<OptionParameter> container = new System.Collections.Generic.List<OptionParameter>(rows.Length);

            foreach (string item in rows) {
                // Per-row trimming strips a trailing '\r' from CRLF text, and blank rows are
                // skipped in ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<OptionParameter> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Seven fields are required and are read in fixed column order. Shorter rows are
            // skipped, and extra columns are ignored.
            if (splittedText.Length < 7) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 7 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            OptionParameter parseObject = new OptionParameter();
            parseObject.optionDivision = ParseInt(splittedText[index++]);
            parseObject.optionParts = ParseInt(splittedText[index++]);
            parseObject.calculateLimit = ParseSingle(splittedText[index++]);
            parseObject.optionTextCode = ParseInt(splittedText[index++]);
            parseObject.optionInitial = ParseString(splittedText[index++]);
            // The last two columns go through ParseEnum with the target enum type, and the result
            // is cast back to that enum.
            parseObject.optionDataType = (global::eOptionDataType)ParseEnum(splittedText[index++], typeof(global::eOptionDataType));
            parseObject.optionSort = (global::eOptionSort)ParseEnum(splittedText[index++], typeof(global::eOptionSort));
            // Every valid row adds a new entry with no duplicate check, so the list keeps row
            // order.
            container.Add(parseObject);
        }
    }
}
