/*
 * Converts semicolon-separated rows into TutorialData records of twenty columns, which combine
 * ints, two strings and five enum values. It hands the finished list to the constructor's
 * callback.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TutorialDataLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TutorialData> container);
		ParseCallback postCallback = null;

		public TutorialDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TutorialData> temp = new List<TutorialData>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TutorialData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// A row must split into at least twenty fields, read by position from index 0 to 19. A
			// shorter row throws IndexOutOfRangeException, and the callback is never called.
			string[] fields = text.Split(';');

			int index = 0;

			TutorialData temp = new TutorialData();
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.tutorialDialogueId = ParseInt(fields[index++]);
			temp.questType = ParseInt(fields[index++]);
			temp.groupIndex = ParseInt(fields[index++]);
			temp.completeIndex = ParseInt(fields[index++]);
			// Each enum column passes its Type to ParseEnum and casts the result. The text must be
			// valid for tutorialType, talkStateType, tutorialGroutType, townPosition and
			// eUiStatePosition respectively.
			temp.tutorialType = (global::eTutorialType)ParseEnum(fields[index++], typeof(global::eTutorialType));
			temp.talkStateType = (global::eTalkStateType)ParseEnum(fields[index++], typeof(global::eTalkStateType));
			temp.tutorialGroutType = (global::eTutorialGroutType)ParseEnum(fields[index++], typeof(global::eTutorialGroutType));
			temp.questNeedLevel = ParseInt(fields[index++]);
			temp.actCondition = ParseInt(fields[index++]);
			temp.stageCondition = ParseInt(fields[index++]);
			// townPosition uses the nested enum global::EodWayPoint.eType rather than a
			// namespace-level enum like the others.
			temp.townPosition = (global::EodWayPoint.eType)ParseEnum(fields[index++], typeof(global::EodWayPoint.eType));
			temp.eUiStatePosition = (global::eStatePosition)ParseEnum(fields[index++], typeof(global::eStatePosition));
			// uKeyName and buttonName are the only string columns. The row is split on ';' with no
			// escaping, so they cannot contain ';'.
			temp.uKeyName = ParseString(fields[index++]);
			temp.previousTutorialStepCode = ParseInt(fields[index++]);
			temp.buttonName = ParseString(fields[index++]);
			temp.rewardItemInfo = ParseInt(fields[index++]);
			temp.itemConditionCode = ParseInt(fields[index++]);
			temp.rewardItemCount = ParseInt(fields[index++]);
			temp.skipState = ParseInt(fields[index++]);

			container.Add(temp);
		}
	}
}
