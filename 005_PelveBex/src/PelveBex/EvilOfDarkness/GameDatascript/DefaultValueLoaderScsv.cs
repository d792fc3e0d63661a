using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class DefaultValueLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<DefaultValue> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public DefaultValueLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Trimming the whole text first removes leading and trailing blank lines.
            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            var container = new List<DefaultValue>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // The callback is not called when the text is null or empty.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<DefaultValue> container, string text)
        {
            // Blank rows are skipped, so they leave no empty record behind.
            if (string.IsNullOrEmpty(text))
                return;

            // A row needs at least two fields: a type code, then a single-precision value.
            var columns = text.Split(';');

            var index = 0;

            var defaultValue = new DefaultValue();
            defaultValue.generalTypeCode = (ParseGeneralTypeCode(columns[index++]));
            defaultValue.value = ParseSingle(columns[index++]);

            // Repeated type codes are kept as separate records, in file order; nothing here merges
            // them.
            container.Add(defaultValue);
        }
    }
}
