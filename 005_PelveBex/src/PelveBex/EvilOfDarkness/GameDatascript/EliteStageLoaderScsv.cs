/*
 * Converts semicolon-separated rows into EliteStage records, one record per non-empty row, and
 * passes the list to the callback supplied at construction. Parse trims the text, splits it on
 * newlines and trims each row. ParseRow then reads thirty-five columns by position and appends the
 * record without checking for duplicate codes.
 */
using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class EliteStageLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<EliteStage> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public EliteStageLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            // Empty or null text returns before the callback, so no list is delivered.
            if (string.IsNullOrEmpty(text))
                return;

            var trimText = text.Trim();
            // The Trim above removes leading and trailing blank lines, and the Trim on each row
            // removes a '\r' left by CRLF endings.
            var rows = trimText.Split('\n');
            var container = new List<EliteStage>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<EliteStage> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Fields are split on ';' with no quoting, so a value containing ';' would shift every
            // column after it.
            var columns = text.Split(';');

            var index = 0;

            // Columns map to fields in this exact order. A row with fewer than thirty-five fields
            // throws IndexOutOfRangeException, and extra trailing fields are ignored.
            var eliteStage = new EliteStage();
            eliteStage.generalTypeCode = ParseInt(columns[index++]);
            eliteStage.stageType = ParseInt(columns[index++]);
            eliteStage.actNumber = ParseInt(columns[index++]);
            eliteStage.stageNumberInAct = ParseInt(columns[index++]);
            eliteStage.recommendAtk = ParseInt(columns[index++]);
            eliteStage.atkRatio = ParseSingle(columns[index++]);
            eliteStage.defRatio = ParseSingle(columns[index++]);
            eliteStage.stageExp = ParseInt(columns[index++]);
            eliteStage.guardianExp = ParseInt(columns[index++]);
            eliteStage.stageGold = ParseInt(columns[index++]);
            eliteStage.autoConnectionSkillGold = ParseInt(columns[index++]);
            // bonusType goes through ParseEnum with the eBonusType type and is cast back, so the
            // column must hold something ParseEnum accepts for that enum.
            eliteStage.bonusType = (eBonusType)ParseEnum(columns[index++], typeof(eBonusType));
            eliteStage.bonusValue = ParseSingle(columns[index++]);
            eliteStage.bgmIndex = ParseInt(columns[index++]);
            eliteStage.limitTimeSecond = ParseSingle(columns[index++]);
            eliteStage.recommendLevelMin = ParseInt(columns[index++]);
            eliteStage.recommendLevelMax = ParseInt(columns[index++]);
            eliteStage.previousStageCode = ParseInt(columns[index++]);
            eliteStage.nextStageCode = ParseInt(columns[index++]);
            // Two reward sets are read back to back: first rewardGeneralCode with its min and max
            // count, then the same three fields with the suffix 1.
            eliteStage.rewardGeneralCode = ParseInt(columns[index++]);
            eliteStage.rewardCountMin = ParseInt(columns[index++]);
            eliteStage.rewardCountMax = ParseInt(columns[index++]);
            eliteStage.rewardGeneralCode1 = ParseInt(columns[index++]);
            eliteStage.rewardCountMin1 = ParseInt(columns[index++]);
            eliteStage.rewardCountMax1 = ParseInt(columns[index++]);
            eliteStage.entryCostType = ParseInt(columns[index++]);
            eliteStage.entryCostAmount = ParseInt(columns[index++]);
            // entryLimitType is read as a bool, unlike the int entryCostType before it.
            eliteStage.entryLimitType = ParseBool(columns[index++]);
            eliteStage.entryLimitCount = ParseInt(columns[index++]);
            eliteStage.bossMonsterCode = ParseInt(columns[index++]);
            eliteStage.monsterLevel = ParseInt(columns[index++]);
            eliteStage.stageDescriptionKey = ParseInt(columns[index++]);
            eliteStage.nameTextKey = ParseInt(columns[index++]);
            eliteStage.autoSkillCost = ParseInt(columns[index++]);
            eliteStage.addRewardGroupCode = ParseInt(columns[index++]);

            container.Add(eliteStage);
        }
    }
}
