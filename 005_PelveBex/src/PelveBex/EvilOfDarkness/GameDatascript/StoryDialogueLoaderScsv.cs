/*
 * Parses the story dialogue table and groups rows by the dialogue group id in the first column.
 * Each id becomes one StoryDialogue, and each distinct row becomes a Unit in its unitList.
 * ParseRow reads nine columns, looks up or adds the group, then looks up or adds the unit. Parse
 * passes the grouped list to the constructor's callback at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class StoryDialogueLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<StoryDialogue> container);

		ParseCallback postCallback;
		public StoryDialogueLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			var trimmedText = text.Trim();
			string[] lines = trimmedText.Split('\n');
			List<StoryDialogue> container = new List<StoryDialogue>(lines.Length);
			foreach (var str in lines)
			{
				ParseRow(container, str.Trim());
			}
			// PostCallback 함수를 호출합니다.
			if (postCallback != null)
				postCallback(container);
		}
		void ParseRow(List<StoryDialogue> container, string text)
		{
			if (string.IsNullOrEmpty(text))
				return;
			string[] words = text.Split(';');
			// Fewer than nine words drops the row before any group lookup, so a short row never
			// leaves an empty group behind.
			if (words.Length < 9)
			{
				var message = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : " + 9 + ", [실제 탐지된 개수] : " + words.Length + "\r\n[내용] : " + text;
				return;
			}
			int index = 0;
			var dialogueGroupId = ParseInt(words[index++]);
			var generalTypeCode = ParseInt(words[index++]);
			var backgroundImageCode = ParseInt(words[index++]);
			var charImagePosition = ParseInt(words[index++]);
			var faceType = ParseInt(words[index++]);
			var eStoryModeCharType = ParseInt(words[index++]);
			var requiredClassType = (eClass)ParseEnum(words[index++], typeof(eClass));
			var charNameTextCode = ParseInt(words[index++]);
			var storyDialogueTextCode = ParseInt(words[index++]);
			var tableData = container.FirstOrDefault(target => target.dialogueGroupId == dialogueGroupId);
			if (tableData == null)
			{
				tableData = new StoryDialogue();
				tableData.dialogueGroupId = dialogueGroupId;
				container.Add(tableData);
			}
			// The unit list is created on first use when the group does not already have one, so
			// the lookup below always has a list to search.
			if (tableData.unitList == null)
				tableData.unitList = new List<StoryDialogue.Unit>();
			// All eight columns after the group id must match for a row to count as already
			// present. For example, two rows that differ only in faceType yield two units.
			var subTableData = tableData.unitList.FirstOrDefault(target => target.generalTypeCode == generalTypeCode && target.backgroundImageCode == backgroundImageCode && target.charImagePosition == charImagePosition && target.faceType == faceType && target.eStoryModeCharType == eStoryModeCharType && target.requiredClassType == requiredClassType && target.charNameTextCode == charNameTextCode && target.storyDialogueTextCode == storyDialogueTextCode);
			if (subTableData == null)
			{
				subTableData = new StoryDialogue.Unit();
				subTableData.generalTypeCode = generalTypeCode;
				subTableData.backgroundImageCode = backgroundImageCode;
				subTableData.charImagePosition = charImagePosition;
				subTableData.faceType = faceType;
				subTableData.eStoryModeCharType = eStoryModeCharType;
				subTableData.requiredClassType = requiredClassType;
				subTableData.charNameTextCode = charNameTextCode;
				subTableData.storyDialogueTextCode = storyDialogueTextCode;
				tableData.unitList.Add(subTableData);
			}
		}
	}
}
