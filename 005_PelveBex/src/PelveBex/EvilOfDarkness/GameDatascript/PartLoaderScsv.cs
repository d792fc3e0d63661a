/*
 * Parses semicolon-separated lines into Part records of two integer columns each, and passes the
 * list to the constructor's callback once all rows are read. Parse splits and trims rows, ParseRow
 * appends one Part per valid row, and the callback runs afterward.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PartLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<Part> container);

        private PartLoaderScsv.ParseCallback postCallback;

        public PartLoaderScsv(PartLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty text returns without invoking the callback.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<Part> container = new System.Collections.Generic.List<Part>(rows.Length);

            foreach (string item in rows) {
                // Trimming each row drops a trailing '\r', and empty rows are skipped in ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<Part> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Rows need at least two fields; shorter ones are skipped, and further fields are
            // ignored.
            if (splittedText.Length < 2) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 2 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            Part parseObject = new Part();
            parseObject.generalTypeCode = ParseInt(splittedText[index++]);
            parseObject.partsModelPrefabCode = ParseInt(splittedText[index++]);
            // Each valid row becomes its own entry, with duplicates kept.
            container.Add(parseObject);
        }
    }
}
