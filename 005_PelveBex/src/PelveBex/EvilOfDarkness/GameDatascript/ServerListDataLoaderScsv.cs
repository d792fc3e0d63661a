/*
 * Builds the ServerListData list from a semicolon-delimited text table, one record per line with
 * at least nine fields, and calls the constructor's callback with it. ParseRow reads the fields in
 * a fixed order: ints, strings, an eDataDownLoadAddressType enum and two bools.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServerListDataLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServerListData> container);
		private ParseCallback postCallback = null;

		public ServerListDataLoaderScsv(ParseCallback postCallback)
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

			// The capacity is the row count, which is an upper bound, since blank or short rows
			// add nothing.
			List<ServerListData> result = new List<ServerListData>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServerListData> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 9)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 9, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			// The ninth column, tagStateGroupId, is an int code. It has the same name as the group
			// key that ServerTagNStateLoaderScsv builds its groups on.
			int i = 0;
			ServerListData unit = new ServerListData();
			unit.serVerGtc = ParseInt(keys[i++]);
			unit.textName = ParseInt(keys[i++]);
			unit.serverName = ParseString(keys[i++]);
			unit.serverType = (eDataDownLoadAddressType)ParseEnum(keys[i++], typeof(eDataDownLoadAddressType));
			unit.serverNumber = ParseInt(keys[i++]);
			unit.serverUrl = ParseString(keys[i++]);
			unit.serverShow = ParseBool(keys[i++]);
			unit.inspection = ParseBool(keys[i++]);
			unit.tagStateGroupId = ParseInt(keys[i++]);

			container.Add(unit);
		}
	}
}
