using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;
using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class GuardianRaidRewardLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<GuardianRaidReward> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public GuardianRaidRewardLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Trimming first removes leading and trailing blank lines.
            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            var container = new List<GuardianRaidReward>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // The callback is not called for null or empty text.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<GuardianRaidReward> container, string text)
        {
            // Blank rows are skipped.
            if (string.IsNullOrEmpty(text))
                return;

            // A row needs at least 11 fields in the same order as the elite stage reward table;
            // the enum columns must name valid values.
            var columns = text.Split(';');

            var index = 0;

            var guardianRaidReward = new GuardianRaidReward();
            guardianRaidReward.rewardGeneralCode = ParseInt(columns[index++]); // 테이블 스크립트의 rewardGeneralCode(이)가 여기로 넘어옵니다.
            guardianRaidReward.stageGeneralCode = ParseInt(columns[index++]); // 테이블 스크립트의 stageGeneralCode(이)가 여기로 넘어옵니다.
            guardianRaidReward.requiredClass = (eClass)ParseEnum(columns[index++], typeof(eClass)); // 테이블 스크립트의 requiredClass(이)가 여기로 넘어옵니다.
            guardianRaidReward.act = ParseInt(columns[index++]); // 테이블 스크립트의 act(이)가 여기로 넘어옵니다.
            guardianRaidReward.stageNo = ParseInt(columns[index++]); // 테이블 스크립트의 stageNo(이)가 여기로 넘어옵니다.
            guardianRaidReward.generalTypeCode = ParseInt(columns[index++]); // 테이블 스크립트의 generalTypeCode(이)가 여기로 넘어옵니다.
            guardianRaidReward.itemMinCount = ParseInt(columns[index++]); // 테이블 스크립트의 itemMinCount(이)가 여기로 넘어옵니다.
            guardianRaidReward.itemMaxCount = ParseInt(columns[index++]); // 테이블 스크립트의 itemMaxCount(이)가 여기로 넘어옵니다.
            guardianRaidReward.dropRate = ParseSingle(columns[index++]); // 테이블 스크립트의 dropRate(이)가 여기로 넘어옵니다.
            guardianRaidReward.equipType = (eEquipType)ParseEnum(columns[index++], typeof(eEquipType)); // 테이블 스크립트의 equipType(이)가 여기로 넘어옵니다.
            guardianRaidReward.grade = (eGrade)ParseEnum(columns[index++], typeof(eGrade)); // 테이블 스크립트의 grade(이)가 여기로 넘어옵니다.

            // Rows are never grouped, so several rewards for one stage stay as separate records in
            // file order.
            container.Add(guardianRaidReward);
        }
    }
}
