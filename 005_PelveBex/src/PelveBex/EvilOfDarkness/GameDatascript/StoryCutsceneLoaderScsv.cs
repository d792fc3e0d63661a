/*
 * Parses the story cutscene table and groups its rows. Each distinct group id in the first column
 * becomes one StoryCutscene, and each distinct row becomes a Unit in that cutscene's unitList.
 * ParseRow reads twelve columns into locals, then finds or creates the group, then finds or
 * creates a matching unit. The list reaches the constructor's callback only after every line is
 * processed, with groups in order of first appearance.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StoryCutsceneLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<StoryCutscene> container);

		ParseCallback postCallback;
		public StoryCutsceneLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<StoryCutscene> container = new List<StoryCutscene>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<StoryCutscene> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			if (words.Length < 12)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 12 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			// Values go into locals first because the group and the unit may already exist; only a
			// newly created object takes them.
			var storyCutSceneGroupId = ParseInt(words[index++]);
			var generalTypeCode = ParseInt(words[index++]);
			var storyStep = ParseInt(words[index++]);
			var requiredClassType = (eClass)ParseEnum(words[index++], typeof(eClass));
			var dialogueGroupId = ParseInt(words[index++]);
			var needCharLevel = ParseInt(words[index++]);
			var previousStoryStep = ParseInt(words[index++]);
			var nextStoryStep = ParseInt(words[index++]);
			var stageCode = ParseInt(words[index++]);
			var rewardItemCode = ParseInt(words[index++]);
			var rewardItemCount = ParseInt(words[index++]);
			var storyTextCode = ParseInt(words[index++]);
			// This is a linear search by group id, and a match means the row joins an existing
			// cutscene. Rows for one id need not be adjacent: ids 5, 6, 5 give two cutscenes, and
			// the first of them holds two units.
			var tableData = container.FirstOrDefault(target => target.storyCutSceneGroupId == storyCutSceneGroupId);
			if (tableData == null)
			{
				tableData = new StoryCutscene();
				tableData.storyCutSceneGroupId = storyCutSceneGroupId;
				container.Add(tableData);
			}
			if (tableData.unitList == null)
				tableData.unitList = new List<StoryCutscene.Unit>();
			// A unit is reused only when all eleven non-group columns match. An exactly repeated
			// row therefore adds nothing, while a row differing in any column, such as storyStep 1
			// versus 2, adds a second unit.
			var subTableData = tableData.unitList.FirstOrDefault(target => target.generalTypeCode == generalTypeCode && target.storyStep == storyStep && target.requiredClassType == requiredClassType && target.dialogueGroupId == dialogueGroupId && target.needCharLevel == needCharLevel && target.previousStoryStep == previousStoryStep && target.nextStoryStep == nextStoryStep && target.stageCode == stageCode && target.rewardItemCode == rewardItemCode && target.rewardItemCount == rewardItemCount && target.storyTextCode == storyTextCode);
			if (subTableData == null)
			{
				subTableData = new StoryCutscene.Unit();
				subTableData.generalTypeCode = generalTypeCode;
				subTableData.storyStep = storyStep;
				subTableData.requiredClassType = requiredClassType;
				subTableData.dialogueGroupId = dialogueGroupId;
				subTableData.needCharLevel = needCharLevel;
				subTableData.previousStoryStep = previousStoryStep;
				subTableData.nextStoryStep = nextStoryStep;
				subTableData.stageCode = stageCode;
				subTableData.rewardItemCode = rewardItemCode;
				subTableData.rewardItemCount = rewardItemCount;
				subTableData.storyTextCode = storyTextCode;
				tableData.unitList.Add(subTableData);
			}
		}
	}
}
