/*
 * Parses semicolon-separated lines into Prefab records of a type code, a path and a file name, and
 * hands the list to the constructor's callback once all rows are read. Parse splits and trims
 * rows, and ParseRow appends one Prefab per row with enough fields.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PrefabLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<Prefab> container);

        private PrefabLoaderScsv.ParseCallback postCallback;

        public PrefabLoaderScsv(PrefabLoaderScsv.ParseCallback postCallback)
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
            System.Collections.Generic.List<Prefab> container = new System.Collections.Generic.List<Prefab>(rows.Length);

            foreach (string item in rows) {
                // Trimming each row removes a trailing '\r', and empty rows are skipped in
                // ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<Prefab> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Three fields are needed; shorter rows are skipped, and extra ones ignored.
            if (splittedText.Length < 3) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 3 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            Prefab parseObject = new Prefab();
            parseObject.generalTypeCode = ParseInt(splittedText[index++]);
            // Path and name are kept as separate strings taken through ParseString.
            parseObject.filePath = ParseString(splittedText[index++]);
            parseObject.fileName = ParseString(splittedText[index++]);
            // Each valid row adds an entry, with duplicates kept.
            container.Add(parseObject);
        }
    }
}
