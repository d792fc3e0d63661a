/*
 * Reads semicolon-separated rows into CraftItem objects, one per non-empty row, and passes the
 * whole list to the callback given at construction. Parse splits and trims the rows. ParseRow
 * fills fourteen fields by column position and appends without merging, so two rows with the same
 * craftId both stay in the list.
 */
using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class CraftItemLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<CraftItem> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public CraftItemLoaderScsv(ParseCallback postCallback) : base()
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
            var container = new List<CraftItem>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // A null callback is allowed; the list is then built and dropped.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<CraftItem> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Columns are read strictly in order through index. A row with fewer than fourteen
            // fields throws IndexOutOfRangeException on the array access, and extra trailing
            // fields are ignored.
            var columns = text.Split(';');

            var index = 0;

            var craftItem = new CraftItem();
            // Moving or inserting a column in the table shifts every later field, so this sequence
            // must match the column order exactly.
            craftItem.craftId = ParseInt(columns[index++]);
            craftItem.craftTagMenu = ParseInt(columns[index++]);
            craftItem.craftTagTexCode = ParseInt(columns[index++]);
            craftItem.craftButtonMenu = ParseInt(columns[index++]);
            craftItem.craftButtonTextCode = ParseInt(columns[index++]);
            craftItem.craftButtonOrder = ParseInt(columns[index++]);
            craftItem.resultItemId = ParseInt(columns[index++]);
            craftItem.craftRate = ParseInt(columns[index++]);
            craftItem.craftSetLimit = ParseInt(columns[index++]);
            craftItem.resultItemCountMin = ParseInt(columns[index++]);
            craftItem.resultItemCountMax = ParseInt(columns[index++]);
            craftItem.craftMaterialGroupId = ParseInt(columns[index++]);
            craftItem.craftCost = ParseInt(columns[index++]);
            craftItem.craftMateriaNeedType = ParseInt(columns[index++]);

            container.Add(craftItem);
        }
    }
}
