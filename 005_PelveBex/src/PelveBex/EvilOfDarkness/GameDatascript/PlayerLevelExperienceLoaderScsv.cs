/*
 * Reads PlayerLevelExperience records, one per semicolon-separated line, and delivers the list to
 * the callback supplied at construction. Parse trims the text, splits it on line feeds and gives
 * each trimmed row to ParseRow, which appends one record per row with enough fields. The callback
 * is invoked once after the loop.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PlayerLevelExperienceLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(System.Collections.Generic.List<PlayerLevelExperience> container);

        private PlayerLevelExperienceLoaderScsv.ParseCallback postCallback;

        public PlayerLevelExperienceLoaderScsv(PlayerLevelExperienceLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty input returns early, so the callback is not called.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            System.Collections.Generic.List<PlayerLevelExperience> container = new System.Collections.Generic.List<PlayerLevelExperience>(rows.Length);

            foreach (string item in rows) {
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<PlayerLevelExperience> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // Seven fields are required. Shorter rows are skipped, and columns past the seventh
            // are ignored.
            if (splittedText.Length < 7) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 7 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            PlayerLevelExperience parseObject = new PlayerLevelExperience();
            parseObject.level = ParseInt(splittedText[index++]);
            // The two experience columns are parsed as long, while the rest are int.
            parseObject.needExperience = ParseLong(splittedText[index++]);
            parseObject.needExperienceToNextLevel = ParseLong(splittedText[index++]);
            parseObject.skillPoint = ParseInt(splittedText[index++]);
            parseObject.keySave = ParseInt(splittedText[index++]);
            parseObject.keyRegenTime = ParseInt(splittedText[index++]);
            parseObject.keyGift = ParseInt(splittedText[index++]);
            // Rows are added in file order with no duplicate check; nothing here sorts by level.
            container.Add(parseObject);
        }
    }
}
