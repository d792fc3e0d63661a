/*
 * Converts semicolon-separated lines into AvatarSet objects, one per non-blank line, and hands the
 * whole list to the constructor's callback after the last row. ParseRow reads eight columns in
 * order: two integers, a class enum, four avatar indexes and a boolean.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// AvatarSet 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class AvatarSetLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<AvatarSet> container);
		private ParseCallback postCallback = null;

		public AvatarSetLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			// Trimming the text and then each row removes the trailing newline and any carriage
			// returns, so "a\r\nb\r\n" yields the rows "a" and "b".
			string[] rows = text.Trim().Split('\n');
			List<AvatarSet> container = new List<AvatarSet>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		private void ParseRow(List<AvatarSet> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			AvatarSet _element = new AvatarSet();
			// A row with fewer than eight fields throws at the first missing index.
			_element.avatarSetIndex = ParseInt(fields[fieldIndex++]);
			_element.setNumber = ParseInt(fields[fieldIndex++]);
			_element.classType = (PelveBex.EvilOfDarkness.Define.Character.eClass)ParseEnum(fields[fieldIndex++], typeof(PelveBex.EvilOfDarkness.Define.Character.eClass));
			_element.avatarIndexHead = ParseInt(fields[fieldIndex++]);
			_element.avatarIndexBody = ParseInt(fields[fieldIndex++]);
			_element.avatarIndexSpecial = ParseInt(fields[fieldIndex++]);
			_element.avatarIndexWeapon = ParseInt(fields[fieldIndex++]);
			_element.isShopShow = ParseBool(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
