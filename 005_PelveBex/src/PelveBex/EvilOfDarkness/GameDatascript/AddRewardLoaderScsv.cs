/*
 * Builds a three-level tree of reward data from semicolon-separated rows and passes the top-level
 * list to the callback. Each row is placed under an AddReward chosen by group code, then under a
 * RewardGroup chosen by group type within it. Its remaining seven values become a GroupType leaf
 * unless an identical leaf already exists. Rows for the same group may be scattered through the
 * file; they still merge into one tree. Each level keeps the order of first appearance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[Serializable]
	public sealed class AddRewardLoaderScsv : LoaderScsv
	{	
		private ParseCallback postCallback;

		public AddRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			var trimmedText = text.Trim();
			var rows = trimmedText.Split('\n');

			var container = new List<AddReward>(rows.Length);
			foreach(var t in rows)
				ParseRow(container, t.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<AddReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;
			
			var fields = text.Split(';');
			var fieldCount = (fields != null ? fields.Length : 0);
			// Rows with fewer than 9 fields are skipped silently; fields after the ninth are
			// ignored.
			if(fieldCount < 9) {
				var exceptionContent = string.Format("{{0}} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {0}, [실제 탐지된 개수] : {1}\r\n[내용] : {2}", 9, fieldCount, text);
				return;
			}

			var fieldIndex = 0;
			var addRewardGroupCode = ParseInt(fields[fieldIndex++]);
			var groupType = ParseInt(fields[fieldIndex++]);
			var dropRateType = ParseInt(fields[fieldIndex++]);
			// requiredClass is the only enum column; the other columns are read as ints.
			var requiredClass = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			var generalTypeCode = ParseInt(fields[fieldIndex++]);
			var dropRate = ParseInt(fields[fieldIndex++]);
			var dropItemCountMin = ParseInt(fields[fieldIndex++]);
			var dropItemCountMax = ParseInt(fields[fieldIndex++]);
			var acquisitionRouteTextCode = ParseInt(fields[fieldIndex++]);

			// The first level is keyed by addRewardGroupCode alone, using a linear search of the
			// list built so far.
			var findTarget = container.FirstOrDefault(target => target.addRewardGroupCode == addRewardGroupCode);
			if(findTarget == null) {
				findTarget = new AddReward();
				findTarget.addRewardGroupCode = addRewardGroupCode;
				container.Add(findTarget);
			}

			// This guards a group whose list has not been created yet.
			if(findTarget.rewardGroupList == null)
				findTarget.rewardGroupList = new List<AddReward.RewardGroup>();

			// The second level is keyed by groupType, and only within the current AddReward, so
			// the same groupType under two group codes produces two separate RewardGroups.
			var find2Target = findTarget.rewardGroupList.FirstOrDefault(target => target.groupType == groupType);
			if(find2Target == null) {
				find2Target = new AddReward.RewardGroup();
				find2Target.groupType = groupType;
				findTarget.rewardGroupList.Add(find2Target);
			}

			// This guards a RewardGroup whose leaf list has not been created yet.
			if(find2Target.groupTypeList == null)
				find2Target.groupTypeList = new List<AddReward.GroupType>();

			// A leaf is matched on all seven remaining values. For example, rows (1,1,a), (1,2,b),
			// (1,1,c) and (1,1,a) give AddReward 1 with groupType 1 holding leaves a and c, and
			// groupType 2 holding b. The repeated a is dropped.
			var find3Target = find2Target.groupTypeList.FirstOrDefault(target => target.dropRateType == dropRateType && target.requiredClass == requiredClass && target.generalTypeCode == generalTypeCode && target.dropRate == dropRate && target.dropItemCountMin == dropItemCountMin && target.dropItemCountMax == dropItemCountMax && target.acquisitionRouteTextCode == acquisitionRouteTextCode);
			if(find3Target == null) {
				find3Target = new AddReward.GroupType();
				find3Target.dropRateType = dropRateType;
				find3Target.requiredClass = requiredClass;
				find3Target.generalTypeCode = generalTypeCode;
				find3Target.dropRate = dropRate;
				find3Target.dropItemCountMin = dropItemCountMin;
				find3Target.dropItemCountMax = dropItemCountMax;
				find3Target.acquisitionRouteTextCode = acquisitionRouteTextCode;
				find2Target.groupTypeList.Add(find3Target);
			}
		}

		public delegate void ParseCallback(List<AddReward> container);
	}
}
