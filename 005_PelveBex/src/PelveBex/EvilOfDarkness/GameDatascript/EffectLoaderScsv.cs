using System;
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class EffectLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<Effect> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public EffectLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            // Trimming first prevents an empty first or last row after the split.
            var trimText = text.Trim();
            var rows = trimText.Split('\n');
            var container = new List<Effect>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            // The callback receives every parsed effect at once, and only for non-empty text.
            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<Effect> container, string text)
        {
            // Rows that are blank after trimming are skipped.
            if (string.IsNullOrEmpty(text))
                return;

            // A row needs at least five fields in fixed order; name, resource and sound are
            // strings, effectDuration is a single.
            var columns = text.Split(';');

            var index = 0;

            var effect = new Effect();
            effect.name = ParseString(columns[index++]);
            effect.effectDuration = ParseSingle(columns[index++]);
            effect.resource = ParseString(columns[index++]);
            effect.sound = ParseString(columns[index++]);
            effect.maxLimitCount = ParseInt(columns[index++]);

            // Duplicate names are not merged; each row becomes its own effect.
            container.Add(effect);
        }
    }
}
