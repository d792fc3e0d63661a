/*
 * Groups semicolon-separated rows into TutorialDialogue objects keyed by tutorialDialogueGroupId,
 * each holding a list of Unit entries, and passes the groups to the constructor's callback. For
 * each row, ParseRow finds or creates the parent, then adds a Unit unless an identical one is
 * already there. Groups appear in order of first occurrence, and units keep row order within a
 * group.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TutorialDialogueLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TutorialDialogue> container);
		ParseCallback postCallback = null;

		public TutorialDialogueLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TutorialDialogue> temp = new List<TutorialDialogue>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TutorialDialogue> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] fields = text.Split(';');

			int index = 0;

			// All eight fields are read before the lookup. A row with fewer than eight fields
			// throws IndexOutOfRangeException and adds nothing.
			int tutorialDialogueGroupId = ParseInt(fields[index++]);
			int generalTypeCode = ParseInt(fields[index++]);
			int charImagePosition = ParseInt(fields[index++]);
			int faceType = ParseInt(fields[index++]);
			int tutorialCharType = ParseInt(fields[index++]);
			global::PelveBex.EvilOfDarkness.Define.Character.eClass requiredClassType = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[index++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			int charNameTextCode = ParseInt(fields[index++]);
			int tutorialDialogueTextCode = ParseInt(fields[index++]);

			// FirstOrDefault scans the list linearly, so rows for one group need not be adjacent.
			// For example, rows with ids 1, 2, 1 yield two groups, and the third row joins the
			// first group.
			TutorialDialogue parentTutorialDialogue = container.FirstOrDefault(target => (target.tutorialDialogueGroupId == tutorialDialogueGroupId));
			if(parentTutorialDialogue == null)
			{
				parentTutorialDialogue = new TutorialDialogue();
				parentTutorialDialogue.tutorialDialogueGroupId = tutorialDialogueGroupId;
				container.Add(parentTutorialDialogue);
			}

			// Covers a parent whose unitList starts null, whether the parent was just created or
			// found.
			if(parentTutorialDialogue.unitList == null)
			{
				parentTutorialDialogue.unitList = new List<TutorialDialogue.Unit>();
			}

			// A unit counts as a duplicate only when all seven values match. An exactly repeated
			// row therefore adds nothing, while a change in any one column adds a new Unit.
			TutorialDialogue.Unit temp = parentTutorialDialogue.unitList.FirstOrDefault(target => (target.generalTypeCode == generalTypeCode) && (target.charImagePosition == charImagePosition) && (target.faceType == faceType) && (target.tutorialCharType == tutorialCharType) && (target.requiredClassType == requiredClassType) && (target.charNameTextCode == charNameTextCode) && (target.tutorialDialogueTextCode == tutorialDialogueTextCode));
			if(temp == null)
			{
				temp = new TutorialDialogue.Unit();
				temp.generalTypeCode = generalTypeCode;
				temp.charImagePosition = charImagePosition;
				temp.faceType = faceType;
				temp.tutorialCharType = tutorialCharType;
				temp.requiredClassType = requiredClassType;
				temp.charNameTextCode = charNameTextCode;
				temp.tutorialDialogueTextCode = tutorialDialogueTextCode;
				parentTutorialDialogue.unitList.Add(temp);
			}
		}
	}
}
