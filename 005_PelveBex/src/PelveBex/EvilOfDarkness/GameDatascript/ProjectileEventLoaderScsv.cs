/*
 * Builds ProjectileEvent entries keyed by keyName from semicolon-separated text, collecting each
 * row's remaining seven values as a Unit under its key. Parse splits the text into trimmed rows
 * and calls ParseRow for each. ParseRow finds or creates the entry for the row's key in the shared
 * list and adds the Unit unless an identical one exists. The callback from the constructor
 * receives the list once, after all rows.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class ProjectileEventLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<ProjectileEvent> container);

        private ProjectileEventLoaderScsv.ParseCallback postCallback;

        public ProjectileEventLoaderScsv(ProjectileEventLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty input returns before the callback, so nothing is delivered.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<ProjectileEvent> container = new System.Collections.Generic.List<ProjectileEvent>(rows.Length);

            foreach (string item in rows) {
                // Per-row trimming removes a trailing '\r', and blank rows are skipped in
                // ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<ProjectileEvent> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Eight fields are required. Rows with fewer add nothing, and extra fields are
            // ignored.
            if (splittedText.Length < 8) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 8 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            string keyName = ParseString(splittedText[index++]);
            // Named index2 because index is already the column cursor; this value is stored in
            // Unit.index.
            int index2 = ParseInt(splittedText[index++]);
            TableEnum.eProjectileEventType eventType = (TableEnum.eProjectileEventType)ParseEnum(splittedText[index++], typeof(TableEnum.eProjectileEventType));
            float startTime = ParseSingle(splittedText[index++]);
            float duration = ParseSingle(splittedText[index++]);
            string param1 = ParseString(splittedText[index++]);
            string param2 = ParseString(splittedText[index++]);
            string param3 = ParseString(splittedText[index++]);

            // Keys are compared with string ==, which is case-sensitive. Rows with the same
            // keyName, anywhere in the file, share one entry.
            ProjectileEvent matchedItem = System.Linq.Enumerable.FirstOrDefault(container, delegate(ProjectileEvent target) { return target.keyName == keyName ? true : false; });
            if (matchedItem == null) {
                matchedItem = new ProjectileEvent();
                matchedItem.keyName = keyName;
                container.Add(matchedItem);
            }

            // A freshly added entry has no unitList, so it is created before searching it.
            if (matchedItem.unitList == null) {
                matchedItem.unitList = new System.Collections.Generic.List<ProjectileEvent.Unit>();
            }
    
            // A Unit is added only if no existing Unit matches all seven values, with floats
            // compared exactly. An exact repeated row therefore adds nothing, while two rows
            // differing only in index both stay.
            ProjectileEvent.Unit matchedSubItem = System.Linq.Enumerable.FirstOrDefault(matchedItem.unitList, delegate(ProjectileEvent.Unit target) { return target.index == index2 && target.eventType == eventType && target.startTime == startTime && target.duration == duration && target.param1 == param1 && target.param2 == param2 && target.param3 == param3 ? true : false; });
            if (matchedSubItem == null) {
                matchedSubItem = new ProjectileEvent.Unit();
                matchedSubItem.index = index2;
                matchedSubItem.eventType = eventType;
                matchedSubItem.startTime = startTime;
                matchedSubItem.duration = duration;
                matchedSubItem.param1 = param1;
                matchedSubItem.param2 = param2;
                matchedSubItem.param3 = param3;
                // Units are stored in the order rows appear; they are not sorted by index or
                // startTime.
                matchedItem.unitList.Add(matchedSubItem);
            }
        }
    }
}
