using System;
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// 요일별 던전
    /// </summary>
    [System.Serializable]
    public sealed class WeeklyStageLoaderScsv : LoaderScsv
    {
        public delegate void ParseCallback(List<WeeklyStage> container);

        private ParseCallback postCallback;

        public WeeklyStageLoaderScsv(ParseCallback postCallback)
        {
            this.postCallback = postCallback;
        }

        /// <summary>
        /// Each row becomes one WeeklyStage in file order. No grouping or deduplication is done, so
        /// duplicate codes reach the callback unchanged.
        /// </summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            string finalData = text.Trim();
            string[] eachRowData = finalData.Split('\n');

            List<WeeklyStage> container = new List<WeeklyStage>(eachRowData.Length);

            foreach (var data in eachRowData)
                ParseRow(container, data.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>
        /// The field order below must match the 29 columns of weeklyStage.csv exactly. Inserting a
        /// column shifts every later field, because currIndex only advances.
        /// </summary>
        private void ParseRow(List<WeeklyStage> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            string[] eachContents = text.Split(';');
            // A row with fewer than 29 fields is skipped, and any fields past 29 are ignored.
            if (eachContents.Length < 29)
            {
                string.Format("{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", "weeklyStage.csv", 29, eachContents.Length, text);
                return;
            }

            int currIndex = 0;

            WeeklyStage currData = new WeeklyStage();
            currData.generalTypeCode = ParseInt(eachContents[currIndex++]); // generalTypeCode  - 던전 번호
            currData.stageType = ParseInt(eachContents[currIndex++]); // stageType  - 스테이지 종류  
                                                                  // 0 : 원정 
                                                                  // 1 : 요일별 소탕전 
                                                                  // 2 : 2차 소탕전 
                                                                  // 3 : 길드전
            currData.actNumber = ParseInt(eachContents[currIndex++]); // actNumber - 막
            currData.stageNumberInAct = ParseInt(eachContents[currIndex++]); // stageNumberInAct - 스테이지 번호
            // In this table 0 means Monday. System.DayOfWeek uses 0 for Sunday, so this value
            // cannot be cast to it directly.
            currData.dayOfWeek = ParseInt(eachContents[currIndex++]); // dayOfWeek       - 해당 요일
                                                                  // 0 : Monday
                                                                  // 1 : Tuesday
                                                                  // 2 : Wednesday
                                                                  // 3 : Thursday 
                                                                  // 4 : Friday
                                                                  // 5 : Saturday
                                                                  // 6 : Sunday
            currData.recommendAtk = ParseInt(eachContents[currIndex++]); // recommendAtk    - 권장 공격력
            currData.atkRatio = ParseSingle(eachContents[currIndex++]); // atkRatio        - 몬스터 공격력비
            currData.defRatio = ParseSingle(eachContents[currIndex++]); // defRatio        - 몬스터 방어력비
            currData.stageExp = ParseInt(eachContents[currIndex++]); // stageExp        - 스테이지 요구 경험치
            currData.guardianExp = ParseInt(eachContents[currIndex++]); // guardianExp     - 수호석 경험치
            currData.stageGold = ParseInt(eachContents[currIndex++]); // stageGold       - 지급 골드
            currData.autoConnectionSkillGold = ParseInt(eachContents[currIndex++]); // autoConnectionSkillGold - 자동전투 스킬 가격(골드)
            currData.bgmIndex = ParseInt(eachContents[currIndex++]); // bgmIndex        - 배경음 인덱스
            currData.limitTimeSecond = ParseSingle(eachContents[currIndex++]); // limitTimeSecond - 제한시간(초)
            currData.recommendLevel = ParseInt(eachContents[currIndex++]); // recommendLevel  - 권장 전투력
            currData.rewardGeneralCode = ParseInt(eachContents[currIndex++]); // rewardGeneralCode   - 보상 번호
            currData.rewardCountMin = ParseInt(eachContents[currIndex++]); // rewardCountMin      - 지급 갯수
            // The amount given lies between rewardCountMin and rewardCountMax. Nothing here checks
            // that min is not greater than max.
            currData.rewardCountMax = ParseInt(eachContents[currIndex++]); // rewardCountMax      - XX값과 값 사이값으로 지급
            currData.entryCostType = ParseInt(eachContents[currIndex++]); // entryCostType       - 입장비 재화 종류 1 : 골드 2 : 다이아 3 : 아이템
            currData.entryCostAmount = ParseInt(eachContents[currIndex++]); // entryCostAmount     - 입장비 (타입에따라 상한가지정은 테이블로..)
            // A "1" or "0" column is read as a bool, so ParseBool must accept the numeric form for
            // this column.
            currData.entryLimitType = ParseBool(eachContents[currIndex++]); // entryLimitType      - 무료입장제한 1 : 활성화 0 : 비활성화
            currData.entryLimitCount = ParseInt(eachContents[currIndex++]); // entryLimitCount     - 무료입장 가능 횟수
            currData.bossMonsterCode = ParseInt(eachContents[currIndex++]); // bossMonsterCode     - 보스 몬스터 generalTypeCode
            currData.monsterLevel = ParseInt(eachContents[currIndex++]); // monsterLevel        - 몬스터 레벨
            currData.stageDescriptionKey = ParseInt(eachContents[currIndex++]); // stageDescriptionKey - 던전 설명
            currData.nameTextKey = ParseInt(eachContents[currIndex++]); // nameTextKey         - 텍스트 이름들어갈 키
            currData.autoSkillCost = ParseInt(eachContents[currIndex++]); // autoSkillCost        - 자동 스킬 사용 가격
            currData.imageCode = ParseInt(eachContents[currIndex++]); // imageCode            - 던전 이미지 코드
            currData.addRewardGroupCode = ParseInt(eachContents[currIndex++]);// addRewardGroupCode   - 부가 보상
            container.Add(currData);
        }
    }
}
