/*
 * Groups semicolon-separated coupon rows into EventCouponReward objects keyed by the pair of
 * couponText and couponRewardGroup, and each object has a groupList of distinct item-and-count
 * entries. Parse splits the text into trimmed rows, and ParseRow merges each row into the shared
 * container. The completed list is then handed to the constructor's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>Scsv에서 스크립트를 로드한다. (추가된 프로퍼티가 있을 경우, Scv 역직렬화를 할 수 없으므로 Scsv를 쓰는 게 좋다.)</summary>
    [Serializable]
    public sealed class EventCouponRewardLoaderScsv : LoaderScsv
    {
        /// <summary>스크립트 파싱이 완료된 후, .net의 메모리 할당이 완료되면 호출한다.</summary>
        public delegate void ParseCallback(List<EventCouponReward> container);

        ParseCallback postCallback = null;

        /// <summary>생성자.</summary>
        /// <param name="postCallback">post 단계 시에 호출한다.</param>
        public EventCouponRewardLoaderScsv(ParseCallback postCallback) : base()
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
            var container = new List<EventCouponReward>(rows.Length);

            foreach (var rowText in rows)
                ParseRow(container, rowText.Trim());

            if (postCallback != null)
                postCallback(container);
        }

        /// <summary>Row 파싱.</summary>
        void ParseRow(List<EventCouponReward> container, string text)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var columns = text.Split(';');

            var index = 0;

            var couponText = ParseString(columns[index++]); // 테이블 스크립트의 couponText(이)가 여기로 넘어옵니다.
            // couponRewardGroup is read as a long, unlike the int item fields.
            var couponRewardGroup = ParseLong(columns[index++]); // 테이블 스크립트의 couponRewardGroup(이)가 여기로 넘어옵니다.
            var itemGtc = ParseInt(columns[index++]); // 테이블 스크립트의 itemGtc(이)가 여기로 넘어옵니다.
            var itemCount = ParseInt(columns[index++]); // 테이블 스크립트의 itemCount(이)가 여기로 넘어옵니다.

            // Both key parts must match. The string comparison is ordinal and case-sensitive, so
            // "ABC" and "abc" form separate groups even when they share a couponRewardGroup.
            var groupObject = container.FirstOrDefault(target => target.couponText == couponText && target.couponRewardGroup == couponRewardGroup);

            if (groupObject == null)
            {
                groupObject = new EventCouponReward();
                groupObject.couponText = couponText;
                groupObject.couponRewardGroup = couponRewardGroup;
                container.Add(groupObject);
            }

            // The null check covers both new groups and existing ones that have no list yet.
            if (groupObject.groupList == null)
                groupObject.groupList = new List<EventCouponReward.Group>();

            // An item is added only if no entry has the same itemGtc and itemCount. Example: rows
            // ABC;1;100;5, ABC;1;100;5 and ABC;1;100;10 produce one group with two entries, with
            // counts 5 and 10.
            var null_groupObject_groupList = groupObject.groupList.FirstOrDefault(target => target.itemGtc == itemGtc && target.itemCount == itemCount);

            if (null_groupObject_groupList == null)
            {
                null_groupObject_groupList = new EventCouponReward.Group();
                null_groupObject_groupList.itemGtc = itemGtc;
                null_groupObject_groupList.itemCount = itemCount;
                groupObject.groupList.Add(null_groupObject_groupList);
            }
        }
    }
}
