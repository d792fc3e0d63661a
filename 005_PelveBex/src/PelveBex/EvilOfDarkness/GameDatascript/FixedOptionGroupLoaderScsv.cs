using System;
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class FixedOptionGroupLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<FixedOptionGroup> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public FixedOptionGroupLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Trimming first avoids an empty first or last row after the split.
            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            // Capacity is an upper bound only, since rows sharing a group id merge.
            var container = new List<FixedOptionGroup>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // The callback receives the merged groups once, and only for non-empty text.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<FixedOptionGroup> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // A row needs at least nine fields; the group id is read as a long, while the other
            // int fields are read as ints.
            var columns = text.Split(';');

            var index = 0;

            var fixedOptionGroupId = ParseLong(columns[index++]); // 테이블 스크립트의 fixedOptionGroupId(이)가 여기로 넘어옵니다.
            var optionDivision = ParseInt(columns[index++]); // 테이블 스크립트의 optionDivision(이)가 여기로 넘어옵니다.
            var optionRank = ParseInt(columns[index++]); // 테이블 스크립트의 optionRank(이)가 여기로 넘어옵니다.
            var optionAdjustType = ParseInt(columns[index++]); // 테이블 스크립트의 optionAdjustType(이)가 여기로 넘어옵니다.
            var optionDataType = ParseInt(columns[index++]); // 테이블 스크립트의 optionDataType(이)가 여기로 넘어옵니다.
            var optionValueMin = ParseSingle(columns[index++]); // 테이블 스크립트의 optionValueMin(이)가 여기로 넘어옵니다.
            var optionValueMax = ParseSingle(columns[index++]); // 테이블 스크립트의 optionValueMax(이)가 여기로 넘어옵니다.
            var interval = ParseSingle(columns[index++]); // 테이블 스크립트의 interval(이)가 여기로 넘어옵니다.
            var optionRate = ParseInt(columns[index++]); // 테이블 스크립트의 optionRate(이)가 여기로 넘어옵니다.

            // Rows merge by fixedOptionGroupId only; a group's rows may be spread across the file.
            var groupObject = container.FirstOrDefault(target => target.fixedOptionGroupId == fixedOptionGroupId);

            if (groupObject == null)
            {
                groupObject = new FixedOptionGroup();
                groupObject.fixedOptionGroupId = fixedOptionGroupId;
                container.Add(groupObject);
            }

            // The option list is created the first time a group gets an entry.
            if (groupObject.groupList == null)
                groupObject.groupList = new List<FixedOptionGroup.Group>();

            // Duplicates need all eight values equal, compared exactly, floats included. Values of
            // 1.5 and 1.50 parse alike and merge, but 0.1 and 0.10001 stay separate.
            var null_groupObject_groupList = groupObject.groupList.FirstOrDefault(target => target.optionDivision == optionDivision && target.optionRank == optionRank && target.optionAdjustType == optionAdjustType && target.optionDataType == optionDataType && target.optionValueMin == optionValueMin && target.optionValueMax == optionValueMax && target.interval == interval && target.optionRate == optionRate);

            if (null_groupObject_groupList == null)
            {
                // Entries keep the order in which they first appear in the text.
                null_groupObject_groupList = new FixedOptionGroup.Group();
                null_groupObject_groupList.optionDivision = optionDivision;
                null_groupObject_groupList.optionRank = optionRank;
                null_groupObject_groupList.optionAdjustType = optionAdjustType;
                null_groupObject_groupList.optionDataType = optionDataType;
                null_groupObject_groupList.optionValueMin = optionValueMin;
                null_groupObject_groupList.optionValueMax = optionValueMax;
                null_groupObject_groupList.interval = interval;
                null_groupObject_groupList.optionRate = optionRate;
                groupObject.groupList.Add(null_groupObject_groupList);
            }
        }
    }
}
