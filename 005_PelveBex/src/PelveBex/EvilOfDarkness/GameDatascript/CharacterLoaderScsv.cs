/*
 * Converts semicolon-separated lines into Character definitions and passes the completed list to
 * the callback given at construction. Parse trims the text, splits it into rows and creates the
 * list. ParseRow maps twenty-two columns in a fixed order onto a new Character: integer codes and
 * keys, a class enum, two strings, slot and level numbers, two float values, six default part
 * codes, and AI and dialog ids.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// Character 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class CharacterLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Character> container);
		private ParseCallback postCallback = null;

		public CharacterLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		/// <summary>
		/// Whitespace-only text passes the empty check, trims to an empty string and reaches the
		/// callback with an empty list; only null or empty text skips the callback.
		/// </summary>
		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<Character> container = new List<Character>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<Character> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			Character _element = new Character();
			// With twenty-two positional fields, inserting or removing a column in the data shifts
			// every later assignment, and a row with fewer fields throws IndexOutOfRangeException.
			_element.generalTypeCode = ParseInt(fields[fieldIndex++]);
			_element.cbKorName = ParseInt(fields[fieldIndex++]);
			_element.cbEngName = ParseInt(fields[fieldIndex++]);
			_element.classType = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			_element.name = ParseString(fields[fieldIndex++]);
			_element.classTypeNumber = ParseInt(fields[fieldIndex++]);
			_element.slotOpen = ParseInt(fields[fieldIndex++]);
			_element.slotOpenLevel = ParseInt(fields[fieldIndex++]);
			_element.createLevel = ParseInt(fields[fieldIndex++]);
			_element.prefabForGamePlay = ParseInt(fields[fieldIndex++]);
			_element.mainAiIndex = ParseInt(fields[fieldIndex++]);
			_element.battleTick = ParseSingle(fields[fieldIndex++]);
			_element.uiCharacterRatio = ParseSingle(fields[fieldIndex++]);
			_element.defaultPartsCodeFace = ParseInt(fields[fieldIndex++]);
			_element.defaultPartsCodeHead = ParseInt(fields[fieldIndex++]);
			_element.defaultPartsCodeBody = ParseInt(fields[fieldIndex++]);
			_element.defaultPartsCodeWeapon = ParseInt(fields[fieldIndex++]);
			_element.defaultPartsCodeSubweapon = ParseInt(fields[fieldIndex++]);
			_element.defaultPartsCodeSpecial = ParseInt(fields[fieldIndex++]);
			_element.iconImageName = ParseString(fields[fieldIndex++]);
			_element.aiGroup = ParseInt(fields[fieldIndex++]);
			_element.dialogId = ParseInt(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
