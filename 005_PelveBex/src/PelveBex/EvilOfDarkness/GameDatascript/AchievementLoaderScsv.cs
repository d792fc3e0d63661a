/*
 * Turns decrypted achievement script text into a list of Achievement objects and hands that list
 * to the callback given at construction. LoaderScsv.Load or LoadFromResources supplies the text to
 * Parse, which splits it into newline-separated rows. ParseRow splits each row on semicolons and
 * maps the first 15 cells, in a fixed column order, through the base-class cell parsers.
 */
namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using PelveBex.EvilOfDarkness.Encrypt;
    using PelveBex.EvilOfDarkness.Define;

    [Serializable]
    public sealed class AchievementLoaderScsv : LoaderScsv
    {
        /// <summary>
        /// Set once by the constructor and may be null, in which case Parse still builds the list
        /// and then drops it.
        /// </summary>
        private ParseCallback postCallback;

        public AchievementLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        protected override void Parse(String text)
        {
            // Null or empty input returns before the callback runs. Text whose rows are all
            // rejected still invokes the callback, with an empty list.
            if (String.IsNullOrEmpty(text))
            {
                return;
            }

            String trimedText = text.Trim();
            // Splitting only on '\n' leaves a '\r' on CRLF rows; the per-row Trim removes it, and
            // blank lines become empty strings that ParseRow ignores.
            String[] rowTextTokens = trimedText.Split(new Char[] { '\n' });
            List<Achievement> container = new List<Achievement>(rowTextTokens.Length);

            foreach (String rowTextToken in rowTextTokens)
            {
                ParseRow(container, rowTextToken.Trim());
            }

            if (this.postCallback != null)
            {
                this.postCallback.Invoke(container);
            }
        }

        private void ParseRow(List<Achievement> container, String text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return;
            }

            String[] tokens = text.Split(new Char[] { ';' });

            // A row with fewer than 15 tokens is skipped. Extra tokens beyond 15 are ignored.
            if (tokens.Length < 15)
            {
                String errorText = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 15 + ", [실제 탐지된 개수] : " + tokens.Length + "\r\n[내용] : " + text;
                return;
            }

            // Cells are read strictly by position, so inserting a column in the script shifts
            // every later assignment. A cell that ParseInt or ParseBool can't read throws out of
            // Parse, and the callback never runs. A blank or "NoData" cell yields 0 or false.
            Int32 index = 0;
            Achievement element = new Achievement();
            element.generalTypeCode = this.ParseInt(tokens[index++]);
            element.previousAchieveCode = this.ParseInt(tokens[index++]);
            element.nextAchieveCode = this.ParseInt(tokens[index++]);
            element.previousAchieveNeed = this.ParseBool(tokens[index++]);
            // ParseEnum matches the cell against eAchievementType members with case ignored, and
            // it also accepts a numeric string.
            element.achievementType = (eAchievementType)this.ParseEnum(tokens[index++], typeof(eAchievementType));
            element.missionType = this.ParseInt(tokens[index++]);
            element.subMissionType = this.ParseInt(tokens[index++]);
            element.clearType = this.ParseInt(tokens[index++]);
            element.clearValue = this.ParseInt(tokens[index++]);
            element.rewardTypeCode = this.ParseInt(tokens[index++]);
            element.rewardCount = this.ParseInt(tokens[index++]);
            element.equipType = (eEquipType)this.ParseEnum(tokens[index++], typeof(eEquipType));
            element.nameTextKey = this.ParseInt(tokens[index++]);
            element.descriptionTextCode = this.ParseInt(tokens[index++]);
            element.iconImageCode = this.ParseInt(tokens[index++]);
            container.Add(element);
        }

        public delegate void ParseCallback(List<Achievement> container);
    }
}
