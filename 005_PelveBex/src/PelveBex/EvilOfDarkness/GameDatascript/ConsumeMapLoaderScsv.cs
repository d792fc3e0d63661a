/*
 * Turns semicolon-separated table text into a list of ConsumeMap groups, one per
 * stageTypeAbleGroupId, and each group holds distinct (stageTypeAbleGroup, consumeCountLimit)
 * units. Parse splits the text into rows and hands each trimmed row to ParseRow, which merges it
 * into the shared container list. The finished list then goes to the callback given at
 * construction.
 */
using PelveBex.EvilOfDarkness.Define;
using System;
using System.Collections.Generic;
using System.Linq;
using static PelveBex.EvilOfDarkness.TableEnum;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class ConsumeMapLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<ConsumeMap> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public ConsumeMapLoaderScsv(ParseCallback postCallback) : base()
        {
            this.postCallback = postCallback;
        }

        /// <summary>파싱한다.</summary>
        protected override void Parse(string text)
        {
            // Null or empty text ends parsing before the callback runs, so the callback gets no
            // list at all rather than an empty one.
            if (string.IsNullOrEmpty(text))
                return;

            var trimText = text.Trim();
            // Splitting on '\n' alone leaves a '\r' at the end of rows from CRLF text, and the
            // per-row Trim below removes it. Blank lines inside the text become empty rows that
            // ParseRow skips.
            var rows = trimText.Split('\n');
            var container = new List<ConsumeMap>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<ConsumeMap> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var columns = text.Split(';');

            var index = 0;

            var stageTypeAbleGroupId = ParseInt(columns[index++]); // 테이블 스크립트의 stageTypeAbleGroupId(이)가 여기로 넘어옵니다.
            var stageTypeAbleGroup = (eInGameMode)ParseEnum(columns[index++], typeof(eInGameMode)); // 테이블 스크립트의 stageTypeAbleGroup(이)가 여기로 넘어옵니다.
            var consumeCountLimit = ParseInt(columns[index++]); // 테이블 스크립트의 consumeCountLimit(이)가 여기로 넘어옵니다.

            // Rows with the same id merge into one group wherever they sit in the file. The lookup
            // is a linear scan, so n rows cost about n squared comparisons. Example: rows 7;A;3,
            // 7;A;3 and 7;B;5 give one group with two units, because the repeated row matches an
            // existing unit below.
            var groupObject = container.FirstOrDefault(target => target.stageTypeAbleGroupId == stageTypeAbleGroupId);

            if (groupObject == null)
            {
                groupObject = new ConsumeMap();
                groupObject.stageTypeAbleGroupId = stageTypeAbleGroupId;
                container.Add(groupObject);
            }

            if (groupObject.unitList == null)
                groupObject.unitList = new List<ConsumeMap.Unit>();

            var null_groupObject_unitList = groupObject.unitList.FirstOrDefault(target => target.stageTypeAbleGroup == stageTypeAbleGroup && target.consumeCountLimit == consumeCountLimit);

            if (null_groupObject_unitList == null)
            {
                null_groupObject_unitList = new ConsumeMap.Unit();
                null_groupObject_unitList.stageTypeAbleGroup = stageTypeAbleGroup;
                null_groupObject_unitList.consumeCountLimit = consumeCountLimit;
                groupObject.unitList.Add(null_groupObject_unitList);
            }
        }
    }
}
