/*
 * Builds one Action per distinct character code from semicolon-separated rows and passes the list
 * to the callback. Each row describes one timed event. ParseRow finds or creates the Action for
 * the row's character code and adds a Unit for the event, so rows that share a code are gathered
 * under one Action. Actions keep the order in which their codes first appear, and units keep row
 * order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ActionLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public ActionLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<Action>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<Action> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 8 fields are skipped; extra fields are ignored.
			if(fieldCount < 8) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 8, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var characterCode = ParseInt(fields[fieldIndex++]);
			var name = ParseString(fields[fieldIndex++]);
			var directUse = ParseBool(fields[fieldIndex++]);
			var actionTime = ParseSingle(fields[fieldIndex++]);
			var eventType = (TableEnum.eActionEventType)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eActionEventType));
			var startTime = ParseSingle(fields[fieldIndex++]);
			var parameters = ParseString(fields[fieldIndex++]);
			var duration = ParseSingle(fields[fieldIndex++]);

			// This is a linear search per row, so the cost grows with rows times distinct codes.
			// For example, rows with codes 7, 3, 7 give two Actions: 7 first with two units, then
			// 3 with one unit.
			var findTarget = container.FirstOrDefault(target => target.characterCode == characterCode);
			if(findTarget == null) {
				findTarget = new Action();
				findTarget.characterCode = characterCode;
				container.Add(findTarget);
			}

			// This covers an Action whose unitList has not been created yet, whether it is new or
			// already in the list.
			if(findTarget.unitList == null)
				findTarget.unitList = new List<Action.Unit>();

			// A Unit is added only when no existing unit matches on all seven values, so an exact
			// repeat row is dropped. The float fields are compared with ==, so they must be
			// exactly equal after parsing to count as a match.
			var findUnit = findTarget.unitList.FirstOrDefault(target => target.name == name && target.directUse == directUse && target.actionTime == actionTime && target.eventType == eventType && target.startTime == startTime && target.parameters == parameters && target.duration == duration);
			if(findUnit == null) {
				findUnit = new Action.Unit();
				findUnit.name = name;
				findUnit.directUse = directUse;
				findUnit.actionTime = actionTime;
				findUnit.eventType = eventType;
				findUnit.startTime = startTime;
				findUnit.parameters = parameters;
				findUnit.duration = duration;
				findTarget.unitList.Add(findUnit);
			}
		}

		public delegate void ParseCallback(List<Action> container);
	}
}
