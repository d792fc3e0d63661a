/*
 * Groups server tag rows by tagStateGroupId. Each line supplies a group id, a tag or state text
 * code and a resource code, and ParseRow merges it into a list of ServerTagNState groups, each
 * holding its distinct pairs of text code and resource code. Groups appear in the order their id
 * is first seen, and the finished list goes to the constructor's callback.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class ServerTagNStateLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<ServerTagNState> container);
		private ParseCallback postCallback = null;

		public ServerTagNStateLoaderScsv(ParseCallback postCallback)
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

			List<ServerTagNState> result = new List<ServerTagNState>(rows.Length);
			foreach (string row in rows)
			{
				ParseRow(result, row.Trim());
			}

			if (postCallback != null)
				postCallback(result);
		}

		private void ParseRow(List<ServerTagNState> container, string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return;
			}

			string[] keys = text.Split(
				new char[] {';'}
			);

			if (keys.Length < 3)
			{
				string log = "{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : 3, [실제 탐지된 개수] : " + keys.Length + "\r\n[내용] : " + text;
				return;
			}

			int i = 0;
			int tagStateGroupId = ParseInt(keys[i++]);
			int tagNStateTypeTextCode = ParseInt(keys[i++]);
			int tagResourceGtc = ParseInt(keys[i++]);
			{
				// The linear search over the groups built so far lets a group id recur on any
				// later line and still merge into the same group.
				ServerTagNState find = container.FirstOrDefault(target => target.tagStateGroupId == tagStateGroupId);
				if (find == null)
				{
					find = new ServerTagNState();
					find.tagStateGroupId = tagStateGroupId;
					container.Add(find);
				}

				if(find.unitList == null)
				{
					find.unitList = new List<ServerTagNState.unit>();
				}

				// A pair already in the group is not added again. For example, lines "2;100;7",
				// "2;101;7" and "2;100;7" give one group 2 with the two pairs (100,7) and (101,7).
				ServerTagNState.unit subFind = find.unitList.FirstOrDefault(target => target.tagNStateTypeTextCode == tagNStateTypeTextCode && target.tagResourceGtc == tagResourceGtc);
				if(subFind == null)
				{
					subFind = new ServerTagNState.unit();
					subFind.tagNStateTypeTextCode = tagNStateTypeTextCode;
					subFind.tagResourceGtc = tagResourceGtc;
					find.unitList.Add(subFind);
				}
			}
		}
	}
}
