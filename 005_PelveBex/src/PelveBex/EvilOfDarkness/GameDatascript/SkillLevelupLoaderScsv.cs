/*
 * Parses semicolon-separated skill level-up text into SkillLevelup groups keyed by skill code,
 * each holding a list of SkillCode entries. Parse trims the whole text, splits it on newlines and
 * passes each trimmed line to ParseRow. ParseRow reads sixteen columns in fixed order, finds or
 * creates the group for the skill code, and adds an entry unless one with all fifteen remaining
 * fields equal already exists. The constructor's callback receives the finished list once per
 * non-empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// .\Scripts\Game\Datascript\Loader\SkillLevelupLoaderScsv.cs
	/// 본 문서는 자동 생성된 문서이므로 임의로 수정 하시면 안됩니다.
	/// </summary>
	[Serializable()]
	public sealed class SkillLevelupLoaderScsv : LoaderScsv
	{
		/// <summary>
		/// 파싱 후 컨테이너 전달 시 참조될 콜백 대리자 입니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		public delegate void ParseCallback(List<SkillLevelup> container);
		
		/// <summary>
		/// 파싱 후 콜백 대리자 멤버 변수 입니다.
		/// </summary>
		private ParseCallback postCallback = null;
		
		/// <summary>
		/// 생성자입니다.
		/// </summary>
		/// <param name='postCallback'>후 대리자</param>
		public SkillLevelupLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		
		/// <summary>
		/// 텍스트 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='text'>텍스트</param>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			
			// Trimming the whole text drops leading and trailing blank lines; the per-row Trim
			// below removes a trailing '\r' left by CRLF endings, and rows empty after trimming
			// are skipped in ParseRow.
			string[] rows = text.Trim().Split('\n');
			List<SkillLevelup> container = new List<SkillLevelup>(rows.Length);
			foreach (var row in rows)
			{
				this.ParseRow(container, row.Trim());
			}
			
			// With a null callback the parsed list is built and then dropped; with null or empty
			// text the method has already returned and nothing is built.
			if (postCallback != null)
				postCallback(container);
		}
		/// <summary>
		/// 줄 파싱 작업을 수행합니다.
		/// </summary>
		/// <param name='container'>파싱 된 컨테이너</param>
		/// <param name='text'>텍스트</param>
		private void ParseRow(List<SkillLevelup> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			
			// Sixteen fields are read by position; a shorter row throws IndexOutOfRangeException
			// from the array indexing, and any extra fields are ignored.
			string[] cols = text.Split(';');
			
			int col = 0;
			int skillCode = this.ParseInt(cols[col++]);
			string keyName = this.ParseString(cols[col++]);
			int skillLevel = this.ParseInt(cols[col++]);
			float hitStateDuration = this.ParseSingle(cols[col++]);
			int needSkillPointType = this.ParseInt(cols[col++]);
			int needSkillPoint = this.ParseInt(cols[col++]);
			bool rootinFormula = this.ParseBool(cols[col++]);
			int skDmgPercent = this.ParseInt(cols[col++]);
			int skDmgDisplay = this.ParseInt(cols[col++]);
			int staminaAbs = this.ParseInt(cols[col++]);
			bool useCoolTime = this.ParseBool(cols[col++]);
			int recognitionRange = this.ParseInt(cols[col++]);
			int range = this.ParseInt(cols[col++]);
			int aggroValue = this.ParseInt(cols[col++]);
			int optionGroupRatio = this.ParseInt(cols[col++]);
			// The last field is the only one read as a long, through ParseLong.
			long optionGroupId = this.ParseLong(cols[col++]);
			
			// Rows (skill 5, level 1) and (skill 5, level 2) give one group with skill code 5 and
			// two entries in row order; groups keep the order of each code's first appearance.
			var group = container.FirstOrDefault((target) =>
			{
				var result = target.skillCode == skillCode ? true : false;
				return result ? true : false;
			}
			);
			if (group == null)
			{
				group = new SkillLevelup();
				group.skillCode = skillCode;
				container.Add(group);
			}
			
			if (group.skillCodeList == null)
				group.skillCodeList = new List<SkillLevelup.SkillCode>();
			// Skill level alone is not a key: two rows with the same level but a different range
			// are both kept, and only a row identical in all fifteen fields, floats compared
			// exactly, is dropped.
			var groupData = group.skillCodeList.FirstOrDefault((target) =>
			{
				var sameKeyName = target.keyName == keyName ? true : false;
				var sameSkillLevel = target.skillLevel == skillLevel ? true : false;
				var sameHitStateDuration = target.hitStateDuration == hitStateDuration ? true : false;
				var sameNeedSkillPointType = target.needSkillPointType == needSkillPointType ? true : false;
				var sameNeedSkillPoint = target.needSkillPoint == needSkillPoint ? true : false;
				var sameRootinFormula = target.rootinFormula == rootinFormula ? true : false;
				var sameSkDmgPercent = target.skDmgPercent == skDmgPercent ? true : false;
				var sameSkDmgDisplay = target.skDmgDisplay == skDmgDisplay ? true : false;
				var sameStaminaAbs = target.staminaAbs == staminaAbs ? true : false;
				var sameUseCoolTime = target.useCoolTime == useCoolTime ? true : false;
				var sameRecognitionRange = target.recognitionRange == recognitionRange ? true : false;
				var sameRange = target.range == range ? true : false;
				var sameAggroValue = target.aggroValue == aggroValue ? true : false;
				var sameOptionGroupRatio = target.optionGroupRatio == optionGroupRatio ? true : false;
				var sameOptionGroupId = target.optionGroupId == optionGroupId ? true : false;
				return sameKeyName && sameSkillLevel && sameHitStateDuration && sameNeedSkillPointType && sameNeedSkillPoint && sameRootinFormula && sameSkDmgPercent && sameSkDmgDisplay && sameStaminaAbs && sameUseCoolTime && sameRecognitionRange && sameRange && sameAggroValue && sameOptionGroupRatio && sameOptionGroupId ? true : false;
			}
			);
			// The new entry takes every parsed field except the skill code, which lives only on
			// the group.
			if (groupData == null)
			{
				groupData = new SkillLevelup.SkillCode();
				groupData.keyName = keyName;
				groupData.skillLevel = skillLevel;
				groupData.hitStateDuration = hitStateDuration;
				groupData.needSkillPointType = needSkillPointType;
				groupData.needSkillPoint = needSkillPoint;
				groupData.rootinFormula = rootinFormula;
				groupData.skDmgPercent = skDmgPercent;
				groupData.skDmgDisplay = skDmgDisplay;
				groupData.staminaAbs = staminaAbs;
				groupData.useCoolTime = useCoolTime;
				groupData.recognitionRange = recognitionRange;
				groupData.range = range;
				groupData.aggroValue = aggroValue;
				groupData.optionGroupRatio = optionGroupRatio;
				groupData.optionGroupId = optionGroupId;
				group.skillCodeList.Add(groupData);
			}
		}
	}
}
