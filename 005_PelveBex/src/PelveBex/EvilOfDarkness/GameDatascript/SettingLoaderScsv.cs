/*
 * Reads graphics option presets into Setting records, one per line, and gives the list to the
 * callback set in the constructor. Parse breaks the text into trimmed lines. ParseRow takes a
 * quality level int and five enum columns, each converted through ParseEnum with its own enum
 * type.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class SettingLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<Setting> container);
		private ParseCallback postCallback = null;

		public SettingLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] rows = text.Trim().Split(
				new char[] {'\n'}
			);

			List<Setting> result = new List<Setting>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<Setting> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 6)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 6, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			Setting unit = new Setting();
			unit.qualityLevel = ParseInt(keys[i++]);
			// The frame and screen columns share EOptionLevel, while shadow, bloom and layer each
			// use a separate on/off enum, so their order in the row must match these lines.
			unit.frameLevel = (EOptionLevel)ParseEnum(keys[i++], typeof(EOptionLevel));
			unit.screenLevel = (EOptionLevel)ParseEnum(keys[i++], typeof(EOptionLevel));
			unit.shadowOnOff = (EOptionShadowOnOff)ParseEnum(keys[i++], typeof(EOptionShadowOnOff));
			unit.bloomOnOff = (EOptionBloomOnOff)ParseEnum(keys[i++], typeof(EOptionBloomOnOff));
			unit.layerOnOff = (EOptionLayerOnOff)ParseEnum(keys[i++], typeof(EOptionLayerOnOff));

			container.Add(unit);
		}
	}
}
