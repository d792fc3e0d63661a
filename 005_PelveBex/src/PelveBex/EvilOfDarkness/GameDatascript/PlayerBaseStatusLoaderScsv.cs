/*
 * Parses semicolon-separated status rows into PlayerBaseStatus entries, grouping rows that share
 * generalTypeCode. Each row's remaining 24 values go into a Unit. Parse splits the text into
 * trimmed rows and passes each to ParseRow. ParseRow finds or creates the entry for the row's code
 * in the shared list and then adds a Unit unless an identical one is already there. The finished
 * list is handed to the constructor's callback once, after all rows.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    [System.Serializable]
    public sealed class PlayerBaseStatusLoaderScsv : LoaderScsv
    {
        /// <summary>
        /// Gets the grouped list once per Parse; nothing else in the loader keeps it.
        /// </summary>
        public delegate void ParseCallback(System.Collections.Generic.List<PlayerBaseStatus> container);

        /// <summary>
        /// May be null, in which case the parsed result is dropped.
        /// </summary>
        private PlayerBaseStatusLoaderScsv.ParseCallback postCallback;

        public PlayerBaseStatusLoaderScsv(PlayerBaseStatusLoaderScsv.ParseCallback postCallback)
            : base()
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            // Null or empty text returns before the callback, so no list is delivered.
            if (string.IsNullOrEmpty(text) == true) { return; }

            string cleanText = text.Trim();
            string[] rows = cleanText.Split('\n');
            // Capacity is sized to the row count, an upper bound since several rows can fold into
            // one entry.
            System.Collections.Generic.List<PlayerBaseStatus> container = new System.Collections.Generic.List<PlayerBaseStatus>(rows.Length);

            foreach (string item in rows) {
                // Per-row trimming removes a trailing '\r'; blank rows are ignored in ParseRow.
                ParseRow(container, item.Trim());
            }

            if (this.postCallback != null) {
                this.postCallback(container);
            }
        }

        private void ParseRow(System.Collections.Generic.List<PlayerBaseStatus> container, string text)
        {
            if (string.IsNullOrEmpty(text) == true) { return; }

            string[] splittedText = text.Split(';');
            // All 25 columns must be present. Shorter rows add nothing, and extra columns are
            // ignored.
            if (splittedText.Length < 25) {
                string errorInfo = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 25 + ", [실제 탐지된 개수] : " + splittedText.Length + "\r\n[내용] : " + text;
                return;
            }

            int index = 0;
            // Values go into locals first because the row must be compared against existing
            // entries before any object is created.
            int generalTypeCode = ParseInt(splittedText[index++]);
            int classType = ParseInt(splittedText[index++]);
            int level = ParseInt(splittedText[index++]);
            float hp = ParseSingle(splittedText[index++]);
            float stm = ParseSingle(splittedText[index++]);
            int matrixUseStm = ParseInt(splittedText[index++]);
            int matrixMaintainTime = ParseInt(splittedText[index++]);
            float matrixSlowPecent = ParseSingle(splittedText[index++]);
            int matrixCoolTime = ParseInt(splittedText[index++]);
            float hpRegenerationPer5Sec = ParseSingle(splittedText[index++]);
            float stmChrg = ParseSingle(splittedText[index++]);
            float attkPowMin = ParseSingle(splittedText[index++]);
            float attkPowMax = ParseSingle(splittedText[index++]);
            float attkSpd = ParseSingle(splittedText[index++]);
            float crtRt = ParseSingle(splittedText[index++]);
            float ctrPow = ParseSingle(splittedText[index++]);
            float crtPowDecr = ParseSingle(splittedText[index++]);
            float dmgDecr = ParseSingle(splittedText[index++]);
            float dfsPow = ParseSingle(splittedText[index++]);
            float avdRt = ParseSingle(splittedText[index++]);
            float accr = ParseSingle(splittedText[index++]);
            float stReg = ParseSingle(splittedText[index++]);
            float coolDecr = ParseSingle(splittedText[index++]);
            float mvSpd = ParseSingle(splittedText[index++]);
            float dvFrc = ParseSingle(splittedText[index++]);

            // The list is searched linearly for each row. For example, rows with codes 1, 1, 2
            // give two entries, the first holding two Units.
            PlayerBaseStatus matchedItem = System.Linq.Enumerable.FirstOrDefault(container, delegate(PlayerBaseStatus target) { return target.generalTypeCode == generalTypeCode ? true : false; });
            if (matchedItem == null) {
                matchedItem = new PlayerBaseStatus();
                matchedItem.generalTypeCode = generalTypeCode;
                container.Add(matchedItem);
            }

            // A newly created entry has no unitList yet, so it is allocated before the Unit
            // lookup.
            if (matchedItem.unitList == null) {
                matchedItem.unitList = new System.Collections.Generic.List<PlayerBaseStatus.Unit>();
            }
    
            // A Unit is skipped only when all 24 values match an existing Unit exactly, floats
            // included. A row differing in any one value, such as level, is added as a new Unit.
            PlayerBaseStatus.Unit matchedSubItem = System.Linq.Enumerable.FirstOrDefault(matchedItem.unitList, delegate(PlayerBaseStatus.Unit target) { return target.classType == classType && target.level == level && target.hp == hp && target.stm == stm && target.matrixUseStm == matrixUseStm && target.matrixMaintainTime == matrixMaintainTime && target.matrixSlowPecent == matrixSlowPecent && target.matrixCoolTime == matrixCoolTime && target.hpRegenerationPer5Sec == hpRegenerationPer5Sec && target.stmChrg == stmChrg && target.attkPowMin == attkPowMin && target.attkPowMax == attkPowMax && target.attkSpd == attkSpd && target.crtRt == crtRt && target.ctrPow == ctrPow && target.crtPowDecr == crtPowDecr && target.dmgDecr == dmgDecr && target.dfsPow == dfsPow && target.avdRt == avdRt && target.accr == accr && target.stReg == stReg && target.coolDecr == coolDecr && target.mvSpd == mvSpd && target.dvFrc == dvFrc ? true : false; });
            if (matchedSubItem == null) {
                matchedSubItem = new PlayerBaseStatus.Unit();
                matchedSubItem.classType = classType;
                matchedSubItem.level = level;
                matchedSubItem.hp = hp;
                matchedSubItem.stm = stm;
                matchedSubItem.matrixUseStm = matrixUseStm;
                matchedSubItem.matrixMaintainTime = matrixMaintainTime;
                matchedSubItem.matrixSlowPecent = matrixSlowPecent;
                matchedSubItem.matrixCoolTime = matrixCoolTime;
                matchedSubItem.hpRegenerationPer5Sec = hpRegenerationPer5Sec;
                matchedSubItem.stmChrg = stmChrg;
                matchedSubItem.attkPowMin = attkPowMin;
                matchedSubItem.attkPowMax = attkPowMax;
                matchedSubItem.attkSpd = attkSpd;
                matchedSubItem.crtRt = crtRt;
                matchedSubItem.ctrPow = ctrPow;
                matchedSubItem.crtPowDecr = crtPowDecr;
                matchedSubItem.dmgDecr = dmgDecr;
                matchedSubItem.dfsPow = dfsPow;
                matchedSubItem.avdRt = avdRt;
                matchedSubItem.accr = accr;
                matchedSubItem.stReg = stReg;
                matchedSubItem.coolDecr = coolDecr;
                matchedSubItem.mvSpd = mvSpd;
                matchedSubItem.dvFrc = dvFrc;
                // Units keep the order of their first appearance in the data.
                matchedItem.unitList.Add(matchedSubItem);
            }
        }
    }
}
