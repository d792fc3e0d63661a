/*
 * Turns semicolon-separated weekly stage reward rows into WeeklyStageReward objects, one per valid
 * line. Parse splits the trimmed text on newlines, trims each line and hands it to ParseRow. The
 * resulting list keeps file order and goes to the callback given at construction. Rows are never
 * merged, so repeated reward codes remain separate entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Character;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	[System.Serializable]
	public sealed class WeeklyStageRewardLoaderScsv : LoaderScsv
	{
		public delegate void ParseCallback(List<WeeklyStageReward> container);

		private ParseCallback postCallback;

		public WeeklyStageRewardLoaderScsv(ParseCallback postCallback)
		{
			this.postCallback = postCallback;
		}

		protected override void Parse (string text)
		{
			// Null or empty text produces no callback at all.
			if(string.IsNullOrEmpty(text))
				return;

			string finalData = text.Trim();
			string[] eachRowData = finalData.Split('\n');

			List<WeeklyStageReward> container = new List<WeeklyStageReward>(eachRowData.Length);

			foreach(var data in eachRowData)
				ParseRow(container, data.Trim());

			if(postCallback != null)
				postCallback(container);
		}

		private void ParseRow(List<WeeklyStageReward> container, string text)
		{
			if(string.IsNullOrEmpty(text))
				return;

			string[] eachContents = text.Split(';');
			// A row with fewer than 11 fields is skipped.
			if(eachContents.Length < 11)
			{
				string.Format("{0} 데이터 스크립트의 필드 개수가 맞지 않음.\r\n[원래 필요한 개수] : {1}, [실제 탐지된 개수] : {2}\r\n[내용] : {3}", "weeklyStageReward.csv", 11, eachContents.Length, text);
				return;
			}

			// Fields are read strictly by position: reward code, stage code, class, act, stage
			// number, item code, minimum and maximum counts, drop rate, equip type and grade.
			// Fields after the eleventh are ignored.
			int currIndex = 0;

			WeeklyStageReward currData = new WeeklyStageReward();
			currData.rewardGeneralCode    = ParseInt(eachContents[currIndex++]); // rewardGeneralCode  - 보상 번호
			currData.stageGeneralCode     = ParseInt(eachContents[currIndex++]); // stageGeneralCode   - 스테이지(던전 등)의 generalTypeCode
			// The column is read through ParseEnum with the target enum type and then cast;
			// equipType and grade below are handled the same way.
			currData.requiredClass        = (eClass)ParseEnum(eachContents[currIndex++], typeof(eClass)); // requiredClass      - 클래스 번호
			currData.act                  = ParseInt(eachContents[currIndex++]); // act                - 막
			currData.stageNo              = ParseInt(eachContents[currIndex++]); // stageNo
			currData.generalTypeCode      = ParseInt(eachContents[currIndex++]); // generalTypeCode    - 아이템 번호(넣을 인벤토리는 테이블 참조)
			currData.itemMinCount         = ParseInt(eachContents[currIndex++]); // itemMinCount       - 최저 지급 갯수
			currData.itemMaxCount         = ParseInt(eachContents[currIndex++]); // itemMaxCount       - 최대 지급 갯수
			currData.dropRate             = ParseInt(eachContents[currIndex++]); // dropRate           - 드랍 확률 0~100
			currData.equipType            = (eEquipType)ParseEnum(eachContents[currIndex++], typeof(eEquipType)); // equipType          - 장비타입
			currData.grade                = (eGrade)ParseEnum(eachContents[currIndex++], typeof(eGrade)); // grade              - 장비등급

			container.Add(currData);
		}
	}
}
