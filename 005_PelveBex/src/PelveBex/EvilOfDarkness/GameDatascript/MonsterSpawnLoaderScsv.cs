/*
 * Parses semicolon-separated text into MonsterSpawn rows and passes the resulting list to the
 * constructor's callback. Parse splits the trimmed text on '\n' and trims each line. ParseRow then
 * maps nine ordered columns onto one MonsterSpawn and appends it. Blank or short lines are
 * dropped, and empty input returns before the callback is reached.
 */
using System.Collections.Generic;
using static PelveBex.EvilOfDarkness.TableEnum;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    ///     MonsterSpawnLoaderScsv
    /// </summary> 
    [System.Serializable]
    public sealed class MonsterSpawnLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<MonsterSpawn> container);

        private ParseCallback postCallback;

        public MonsterSpawnLoaderScsv(ParseCallback postCallback)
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
            // Splitting on '\n' only; the '\r' of CRLF files is removed by the Trim on each row.
            var eachRows = combinedText.Split('\n');
            var container = new List<MonsterSpawn>(eachRows.Length);

            foreach (var eachRow in eachRows)
            { 
                ParseRow(container, eachRow.Trim());
            }

            // Called once per Parse with the whole list, which may be empty if every line was
            // blank or too short.
            if (postCallback != null)
            {
                postCallback(container);
            }           
        }

        private void ParseRow(List<MonsterSpawn> container, string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            var columns = text.Split(';');
            // Needs at least 9 fields. "1;2;3" yields 3 columns and is skipped; extra trailing
            // fields are ignored.
            if (columns.Length < 9)
            {
                var errorMessage = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 9 + ", [실제 탐지된 개수] : " + columns.Length + "\r\n[내용] : " + text;
                return;
            }

            // columnIndex walks the columns left to right, so column order is fixed by the order
            // of the statements below.
            var columnIndex = 0;
            var eachRow = new MonsterSpawn();
            eachRow.generalTypeCode = ParseInt(columns[columnIndex++]);
            eachRow.monsterCode = ParseInt(columns[columnIndex++]);
            // The third column is read through ParseEnum into eLevelSelectType.
            eachRow.levelSelectType = (eLevelSelectType)ParseEnum(columns[columnIndex++], typeof(eLevelSelectType));
            eachRow.levelSelectStaticValue = ParseInt(columns[columnIndex++]);
            eachRow.levelOffsetMin = ParseInt(columns[columnIndex++]);
            eachRow.levelOffsetMax = ParseInt(columns[columnIndex++]);
            // The two radius columns are read as floats; every other column here is read as an
            // int.
            eachRow.spawnMinRadius = ParseSingle(columns[columnIndex++]);
            eachRow.spawnMaxRadius = ParseSingle(columns[columnIndex++]);
            eachRow.count = ParseInt(columns[columnIndex++]);
            container.Add(eachRow);
        }
    }
}
