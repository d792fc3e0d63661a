/*
 * Groups semicolon-separated attendance rows by eventGroupCode into AttendanceEvent objects and
 * passes the list to the callback. Each row adds a Group holding a round number and two pairs of
 * reward item code and count. Only a row that repeats all five of those values is dropped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AttendanceEventLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AttendanceEventLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AttendanceEvent>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AttendanceEvent> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 6 fields are skipped silently; extra fields are ignored.
			if(fieldCount < 6) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 6, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var eventGroupCode = ParseInt(fields[fieldIndex++]);
			var rounds = ParseInt(fields[fieldIndex++]);
			// The columns after rounds are two fixed reward slots, each an item code followed by
			// its count.
			var rewardItemCode1 = ParseInt(fields[fieldIndex++]);
			var rewardItemCount1 = ParseInt(fields[fieldIndex++]);
			var rewardItemCode2 = ParseInt(fields[fieldIndex++]);
			var rewardItemCount2 = ParseInt(fields[fieldIndex++]);

			// Events are merged by code through a linear search, in the order their codes first
			// appear.
			var findTarget = container.FirstOrDefault(target => target.eventGroupCode == eventGroupCode);
			if(findTarget == null) {
				findTarget = new AttendanceEvent();
				findTarget.eventGroupCode = eventGroupCode;
				container.Add(findTarget);
			}

			// This guards an event whose groupList has not been created yet.
			if(findTarget.groupList == null)
				findTarget.groupList = new List<AttendanceEvent.Group>();

			// The match needs all five values, so rounds alone is not unique. For example, two
			// rows for round 3 with different reward counts produce two Groups that both have
			// rounds 3.
			var findGroup = findTarget.groupList.FirstOrDefault(target => target.rounds == rounds && target.rewardItemCode1 == rewardItemCode1 && target.rewardItemCount1 == rewardItemCount1 && target.rewardItemCode2 == rewardItemCode2 && target.rewardItemCount2 == rewardItemCount2);
			if(findGroup == null) {
				findGroup = new AttendanceEvent.Group();
				findGroup.rounds = rounds;
				findGroup.rewardItemCode1 = rewardItemCode1;
				findGroup.rewardItemCount1 = rewardItemCount1;
				findGroup.rewardItemCode2 = rewardItemCode2;
				findGroup.rewardItemCount2 = rewardItemCount2;
				findTarget.groupList.Add(findGroup);
			}
		}

		public delegate void ParseCallback(List<AttendanceEvent> container);
	}
}
