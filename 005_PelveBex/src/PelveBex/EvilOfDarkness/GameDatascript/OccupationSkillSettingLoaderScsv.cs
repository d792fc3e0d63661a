/*
 * Converts semicolon-separated text into OccupationSkillSetting rows and hands the list to the
 * constructor's callback. Parse splits the trimmed text into lines and trims each one. ParseRow
 * reads four ordered columns: a skill code, a skill type enum, a required class enum and a level.
 * Blank lines and lines with fewer than four fields are dropped.
 */
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.Define.Character;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     OccupationSkillSettingLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class OccupationSkillSettingLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<OccupationSkillSetting> container);

        /// <summary>
        /// Optional. When null, Parse still builds the list but does nothing with it.
        /// </summary>
        private ParseCallback postCallback;

        public OccupationSkillSettingLoaderScsv(ParseCallback postCallback)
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
            // The whole text is trimmed first, so a trailing newline does not create an empty last
            // line.
            var eachRows = combinedText.Split('\n');
            var container = new List<OccupationSkillSetting>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            if (postCallback != null)
            {
                // Invoked once per Parse, after all lines, even if no row was accepted.
                postCallback(container);
            }           
        }

        private void ParseRow(List<OccupationSkillSetting> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Needs at least four fields. Shorter lines are skipped, and extra fields are ignored.
            if (columns.Length < 4)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 4 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            var columnIndex = 0;
            var eachRow = new OccupationSkillSetting();
            eachRow.skillCode = ParseInt(columns[columnIndex++]);
            eachRow.skillType = (TableEnum.eSkillType)ParseEnum(columns[columnIndex++], typeof(TableEnum.eSkillType));
            // The third column becomes the Define.Character.eClass enum; the second column, above,
            // becomes TableEnum.eSkillType.
            eachRow.requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(columns[columnIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
            eachRow.occupationSkillSettingLv = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
