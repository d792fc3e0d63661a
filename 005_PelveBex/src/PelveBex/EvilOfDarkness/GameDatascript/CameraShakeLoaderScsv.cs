/*
 * Reads CameraShake settings from line-based, semicolon-separated text and gives the list to the
 * constructor's callback once all rows are parsed. ParseRow fills each object from eleven ordered
 * columns: a name, a direction enum, float timings and strengths, three boolean flags and an
 * integer loop count.
 */
using System;
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// CameraShake 원본 데이터 로더
	/// </summary>
	[Serializable]
	public sealed class CameraShakeLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<CameraShake> container);
		private ParseCallback postCallback = null;

		public CameraShakeLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] rows = text.Trim().Split('\n');
			List<CameraShake> container = new List<CameraShake>(rows.Length);

			foreach (string text_row in rows)
			{
				ParseRow(container, text_row.Trim());
			}

			if (this.postCallback != null)
			{
				this.postCallback(container);
			}
		}

		/// <summary>
		/// Each call appends at most one element, and blank rows are skipped, so the list keeps the
		/// order of the lines.
		/// </summary>
		private void ParseRow(List<CameraShake> container, string text)
		{
			if (string.IsNullOrEmpty(text) == true)
			{
				return;
			}

			string[] fields = text.Split(';');

			int fieldIndex = 0;
			CameraShake _element = new CameraShake();
			// The name is the first column, so a ';' inside it would shift every later column by
			// one.
			_element.name = ParseString(fields[fieldIndex++]);
			_element.direction = (TableEnum.eDirection)ParseEnum(fields[fieldIndex++], typeof(TableEnum.eDirection));
			_element.shakeIn = ParseSingle(fields[fieldIndex++]);
			_element.shake = ParseSingle(fields[fieldIndex++]);
			_element.isStaticShake = ParseBool(fields[fieldIndex++]);
			_element.pump = ParseSingle(fields[fieldIndex++]);
			_element.isStaticPump = ParseBool(fields[fieldIndex++]);
			_element.duration = ParseSingle(fields[fieldIndex++]);
			_element.loopCount = ParseInt(fields[fieldIndex++]);
			_element.shakeTick = ParseSingle(fields[fieldIndex++]);
			_element.continueShake = ParseBool(fields[fieldIndex++]);

			container.Add(_element);
		}
	}
}
