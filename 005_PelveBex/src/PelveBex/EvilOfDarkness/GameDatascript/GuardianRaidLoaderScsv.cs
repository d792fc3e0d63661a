/*
 * Converts semicolon-separated rows into GuardianRaid records, one record per non-empty row, then
 * passes the list to the callback set in the constructor. Parse trims the text, splits it on
 * newlines, trims each row and skips blank ones. ParseRow reads twenty-five columns by position
 * and appends the record with no duplicate check.
 */
using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class GuardianRaidLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<GuardianRaid> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public GuardianRaidLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            // Null or empty text returns before the callback runs, so no list is delivered, not
            // even an empty one.
            if (string.IsNullOrEmpty(text))
                return;

            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            // The capacity equals the row count, which is an upper bound because blank rows add
            // nothing.
            var container = new List<GuardianRaid>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<GuardianRaid> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Twenty-five fields are read by position. A shorter row throws
            // IndexOutOfRangeException, and extra trailing fields are ignored.
            var columns = text.Split(';');

            var index = 0;

            var guardianRaid = new GuardianRaid();
            // The order here must match the table's column order. Unlike EliteStage rows, there is
            // no actNumber, no bonus pair and only a single reward set, while iconImageCode and
            // partyRewardGroupCode are added.
            guardianRaid.generalTypeCode = ParseInt(columns[index++]);
            guardianRaid.stageType = ParseInt(columns[index++]);
            guardianRaid.stageNumberInAct = ParseInt(columns[index++]);
            guardianRaid.atkRatio = ParseSingle(columns[index++]);
            guardianRaid.defRatio = ParseSingle(columns[index++]);
            guardianRaid.stageExp = ParseInt(columns[index++]);
            guardianRaid.guardianExp = ParseInt(columns[index++]);
            guardianRaid.stageGold = ParseInt(columns[index++]);
            guardianRaid.autoConnectionSkillGold = ParseInt(columns[index++]);
            guardianRaid.bgmIndex = ParseInt(columns[index++]);
            guardianRaid.limitTimeSecond = ParseSingle(columns[index++]);
            guardianRaid.recommendLevel = ParseInt(columns[index++]);
            guardianRaid.rewardGeneralCode = ParseInt(columns[index++]);
            guardianRaid.iconImageCode = ParseInt(columns[index++]);
            guardianRaid.rewardCountMin = ParseInt(columns[index++]);
            guardianRaid.rewardCountMax = ParseInt(columns[index++]);
            guardianRaid.partyRewardGroupCode = ParseInt(columns[index++]);
            guardianRaid.entryCostType = ParseInt(columns[index++]);
            guardianRaid.entryCostAmount = ParseInt(columns[index++]);
            // entryLimitType is parsed as a bool, while the surrounding entry fields are ints.
            guardianRaid.entryLimitType = ParseBool(columns[index++]);
            guardianRaid.entryLimitCount = ParseInt(columns[index++]);
            guardianRaid.monsterLevel = ParseInt(columns[index++]);
            guardianRaid.stageDescriptionKey = ParseInt(columns[index++]);
            guardianRaid.nameTextKey = ParseInt(columns[index++]);
            guardianRaid.addRewardGroupCode = ParseInt(columns[index++]);

            container.Add(guardianRaid);
        }
    }
}
