/*
 * Parses three-column lines, an integer code followed by two float times, into
 * CharacterAnimationTime objects and hands the list to the callback passed to the constructor.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// CharacterAnimationTime 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class CharacterAnimationTimeLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<CharacterAnimationTime> container);
		private ParseCallback postCallback = null;

		public CharacterAnimationTimeLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			// For null or empty text no list is built and the callback is not called.
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<CharacterAnimationTime> container = new List<CharacterAnimationTime>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<CharacterAnimationTime> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			CharacterAnimationTime _element = new CharacterAnimationTime();
			// A line with only two fields throws when the third is read, and a fourth field is
			// ignored.
			_element.generalTypeCode = ParseInt(fields[fieldIndex++]);
			_element.knockdownTime = ParseSingle(fields[fieldIndex++]);
			_element.standupTime = ParseSingle(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
