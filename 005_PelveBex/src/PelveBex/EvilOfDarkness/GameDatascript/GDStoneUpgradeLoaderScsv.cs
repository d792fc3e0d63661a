/*
 * Reads semicolon-separated rows into GDStoneUpgrade records, one record per non-empty row, each
 * holding a type code, a min and max step difference and an upgrade rate. The full list is passed
 * to the callback set in the constructor.
 */
using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class GDStoneUpgradeLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<GDStoneUpgrade> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public GDStoneUpgradeLoaderScsv(ParseCallback postCallback) : base()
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
            var container = new List<GDStoneUpgrade>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // The list reaches callers only through this callback.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<GDStoneUpgrade> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Exactly four fields are read by position. A shorter row throws
            // IndexOutOfRangeException, and extra fields are ignored.
            var columns = text.Split(';');

            var index = 0;

            // No merging or duplicate check is done, so rows that repeat a generalTypeCode each
            // produce their own record.
            var gDStoneUpgrade = new GDStoneUpgrade();
            gDStoneUpgrade.generalTypeCode = ParseInt(columns[index++]);
            gDStoneUpgrade.differenceStepMin = ParseSingle(columns[index++]);
            gDStoneUpgrade.differenceStepMax = ParseSingle(columns[index++]);
            gDStoneUpgrade.upgradeRate = ParseSingle(columns[index++]);

            container.Add(gDStoneUpgrade);
        }
    }
}
