/*
 * Reads semicolon-separated lines into OccupationtSkillSetting rows and passes the list to the
 * callback from the constructor. The four-column layout matches OccupationSkillSettingLoaderScsv:
 * a skill code, a TableEnum.eSkillType, a Define.Character.eClass and a level. Parse does the line
 * handling, and ParseRow builds one row per accepted line.
 */
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OccupationtSkillSettingLoaderScsv
    /// </summary> 
    public sealed class OccupationtSkillSettingLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OccupationtSkillSetting> container);

        /// <summary>
        /// Optional receiver. A null callback means the list is built and then dropped.
        /// </summary>
        private ParseCallback postCallback;

        public OccupationtSkillSettingLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            var combinedText = text.Trim();
            // Splitting on '\n' alone; the '\r' of CRLF endings is removed by the per-row Trim.
            var eachRows = combinedText.Split('\n');
            var container = new List<OccupationtSkillSetting>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Fires after every line has been processed, even when no row was added.
                postCallback(container);
            }           
        }

        private void ParseRow(List<OccupationtSkillSetting> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // At least four fields are needed. Shorter lines are dropped, and extra fields are
            // ignored.
            if (columns.Length < 4)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // Each read advances columnIndex, so changing the statement order changes which column
            // feeds which field.
            var columnIndex = 0;
            var eachRow = new OccupationtSkillSetting();
            eachRow.skillCode = ParseInt(columns[columnIndex++]);
            eachRow.skillType = (TableEnum.eSkillType)ParseEnum(columns[columnIndex++], typeof(TableEnum.eSkillType));
            eachRow.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(columns[columnIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
            eachRow.occupationSkillSettingLv = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
