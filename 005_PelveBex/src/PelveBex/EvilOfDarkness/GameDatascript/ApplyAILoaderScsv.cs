/*
 * Groups semicolon-separated AI rows by applyAiCode into ApplyAI objects and passes the list to
 * the callback. Each row becomes an ApplyCode made of eight values, such as type, skill index,
 * skill type, radius, count and rate, under its code. A row identical to an existing ApplyCode in
 * that group is dropped. Groups and entries keep the order of first appearance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class ApplyAILoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public ApplyAILoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<ApplyAI>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<ApplyAI> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 9 fields are skipped; fields beyond the ninth are ignored.
			if(fieldCount < 9) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 9, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var applyAiCode = ParseInt(fields[fieldIndex++]);
			var applyAItype = ParseInt(fields[fieldIndex++]);
			var useSkillIndex = ParseInt(fields[fieldIndex++]);
			// The fourth column is the skill type enum; all other columns are ints.
			var applyAiSkillType = (TableEnum.eSkillType)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eSkillType));
			var applyRadius = ParseInt(fields[fieldIndex++]);
			var applyCount = ParseInt(fields[fieldIndex++]);
			var countType = ParseInt(fields[fieldIndex++]);
			var values = ParseInt(fields[fieldIndex++]);
			var conditionRate = ParseInt(fields[fieldIndex++]);

			// The outer key is applyAiCode alone, found through a linear search. For example, rows
			// with codes 4, 9, 4 give ApplyAI 4 with two entries, then ApplyAI 9 with one.
			var findTarget = container.FirstOrDefault(target => target.applyAiCode == applyAiCode);
			if(findTarget == null) {
				findTarget = new ApplyAI();
				findTarget.applyAiCode = applyAiCode;
				container.Add(findTarget);
			}

			// This guards an ApplyAI whose applyCodeList has not been created yet.
			if(findTarget.applyCodeList == null)
				findTarget.applyCodeList = new List<ApplyAI.ApplyCode>();

			// An ApplyCode matches only when all eight values are equal, so rows that differ in
			// any single value, such as conditionRate, are kept as separate entries.
			var findApplyCode = findTarget.applyCodeList.FirstOrDefault(target => target.applyAItype == applyAItype && target.useSkillIndex == useSkillIndex && target.applyAiSkillType == applyAiSkillType && target.applyRadius == applyRadius && target.applyCount == applyCount && target.countType == countType && target.values == values && target.conditionRate == conditionRate);
			if(findApplyCode == null) {
				findApplyCode = new ApplyAI.ApplyCode();
				findApplyCode.applyAItype = applyAItype;
				findApplyCode.useSkillIndex = useSkillIndex;
				findApplyCode.applyAiSkillType = applyAiSkillType;
				findApplyCode.applyRadius = applyRadius;
				findApplyCode.applyCount = applyCount;
				findApplyCode.countType = countType;
				findApplyCode.values = values;
				findApplyCode.conditionRate = conditionRate;
				findTarget.applyCodeList.Add(findApplyCode);
			}
		}

		public delegate void ParseCallback(List<ApplyAI> container);
	}
}
