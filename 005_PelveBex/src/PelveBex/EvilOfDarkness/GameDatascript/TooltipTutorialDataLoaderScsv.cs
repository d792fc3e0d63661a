/*
 * Reads tooltip tutorial settings from semicolon-separated rows into TooltipTutorialData objects,
 * one per non-blank line, mixing int, enum and float columns. It passes the list to the
 * constructor's callback.
 */
using System.Collections.Generic;
using System;

namespace PelveBex.EvilOfDarkness.GameDatascript {
	[System.Serializable]
	public sealed class TooltipTutorialDataLoaderScsv : LoaderScsv {
		public delegate void ParseCallback(List<TooltipTutorialData> container);
		ParseCallback postCallback = null;

		public TooltipTutorialDataLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] rows = text.Trim().Split('\n');
			List<TooltipTutorialData> temp = new List<TooltipTutorialData>(rows.Length);

			foreach(string row in rows)
			{
				ParseRow(temp, row.Trim());
			}

			if(null != postCallback)
				postCallback(temp);
		}

		void ParseRow(List<TooltipTutorialData> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Each row needs at least fourteen fields in this exact order. Fewer throws
			// IndexOutOfRangeException and aborts the whole parse.
			string[] fields = text.Split(';');

			int index = 0;

			TooltipTutorialData temp = new TooltipTutorialData();
			temp.generalTypeCode = ParseInt(fields[index++]);
			temp.groupIndex = ParseInt(fields[index++]);
			temp.characterLevel = ParseInt(fields[index++]);
			temp.previousTooltipTutorial = ParseInt(fields[index++]);
			// ParseEnum receives the target Type and its result is cast to global::eStatePosition.
			// This column must therefore hold text that ParseEnum accepts for that enum.
			temp.eUiStatePosition = (global::eStatePosition)ParseEnum(fields[index++], typeof(global::eStatePosition));
			temp.textTooltipCode = ParseInt(fields[index++]);
			temp.tooltipAlign = ParseInt(fields[index++]);
			temp.tooltipPosition = ParseInt(fields[index++]);
			temp.tooltipWidth = ParseInt(fields[index++]);
			// From tooltipHeight on, the columns go through ParseSingle, while tooltipWidth just
			// above uses ParseInt.
			temp.tooltipHeight = ParseSingle(fields[index++]);
			temp.clipPositionX = ParseSingle(fields[index++]);
			temp.clipPositionY = ParseSingle(fields[index++]);
			temp.clipWidth = ParseSingle(fields[index++]);
			temp.clipHeight = ParseSingle(fields[index++]);

			container.Add(temp);
		}
	}
}
