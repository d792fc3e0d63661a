/*
 * Builds CraftMaterial groups from semicolon-separated rows. Rows that share a
 * craftMaterialGroupId are collected under one group, and each group keeps a unitList of distinct
 * (craftMaterialNum, craftMateriaNeedType, materialItemId, materialItemCount) entries. Parse
 * splits and trims the rows, ParseRow merges each row into the shared container, and the finished
 * list goes to the constructor's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class CraftMaterialLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<CraftMaterial> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public CraftMaterialLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            var container = new List<CraftMaterial>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<CraftMaterial> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Five fields are read by position, and a row with fewer columns throws
            // IndexOutOfRangeException.
            var columns = text.Split(';');

            var index = 0;

            var craftMaterialGroupId = ParseInt(columns[index++]); // 테이블 스크립트의 craftMaterialGroupId(이)가 여기로 넘어옵니다.
            var craftMaterialNum = ParseInt(columns[index++]); // 테이블 스크립트의 craftMaterialNum(이)가 여기로 넘어옵니다.
            var craftMateriaNeedType = ParseInt(columns[index++]); // 테이블 스크립트의 craftMateriaNeedType(이)가 여기로 넘어옵니다.
            var materialItemId = ParseInt(columns[index++]); // 테이블 스크립트의 materialItemId(이)가 여기로 넘어옵니다.
            var materialItemCount = ParseInt(columns[index++]); // 테이블 스크립트의 materialItemCount(이)가 여기로 넘어옵니다.

            // Groups are found by linear search, so rows of one group need not be adjacent. A new
            // group is appended the first time its id appears, which keeps the groups in
            // first-seen order.
            var groupObject = container.FirstOrDefault(target => target.craftMaterialGroupId == craftMaterialGroupId);

            if (groupObject == null)
            {
                groupObject = new CraftMaterial();
                groupObject.craftMaterialGroupId = craftMaterialGroupId;
                container.Add(groupObject);
            }

            // This covers both a freshly created group and an existing one whose list was never
            // set.
            if (groupObject.unitList == null)
                groupObject.unitList = new List<CraftMaterial.Unit>();

            // A unit is added only when no existing unit matches on all four values. Example: rows
            // 10;1;0;500;2 and 10;1;0;500;2 give one unit. A row 10;2;0;500;2 adds a second unit
            // to group 10 because craftMaterialNum differs.
            var null_groupObject_unitList = groupObject.unitList.FirstOrDefault(target => target.craftMaterialNum == craftMaterialNum && target.craftMateriaNeedType == craftMateriaNeedType && target.materialItemId == materialItemId && target.materialItemCount == materialItemCount);

            if (null_groupObject_unitList == null)
            {
                null_groupObject_unitList = new CraftMaterial.Unit();
                null_groupObject_unitList.craftMaterialNum = craftMaterialNum;
                null_groupObject_unitList.craftMateriaNeedType = craftMateriaNeedType;
                null_groupObject_unitList.materialItemId = materialItemId;
                null_groupObject_unitList.materialItemCount = materialItemCount;
                groupObject.unitList.Add(null_groupObject_unitList);
            }
        }
    }
}
