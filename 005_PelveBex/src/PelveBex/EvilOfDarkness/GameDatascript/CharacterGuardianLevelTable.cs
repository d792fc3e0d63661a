/*
 * Holds guardian levels keyed by guardianlevel, filled through PostParse by the SCSV loader. Each
 * level covers an experience band that starts at gAccumulationExp and spans gNeedNextExp.
 * GetAccumulateExperienceRangeData maps a total experience to its band, and GetDataSkillPointCount
 * sums skill point rewards up to a level.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class CharacterGuardianLevelTable : DataTable
	{
		private CharacterGuardianLevelLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, CharacterGuardianLevel> datas = new Dictionary<int, CharacterGuardianLevel>();
		
		public CharacterGuardianLevelTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new CharacterGuardianLevelLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}

		public void AddData(int level, CharacterGuardianLevel data)
		{
			datas.Add(level, data);
		}
		
		public CharacterGuardianLevel GetData(int level)
		{
			CharacterGuardianLevel data = null;
			
			if (datas.TryGetValue(level, out data) == false)
			{
				return null;
			}
			
			return data;
		}

		/// <summary>
		/// A level matches when gAccumulationExp &lt;= exp &lt; gAccumulationExp + gNeedNextExp.
		/// For example, a row at 100 needing 50 covers 100 to 149, so 150 falls to the next row.
		/// Without a match, the last value in enumeration order is treated as the top level.
		/// </summary>
		public CharacterGuardianLevel GetAccumulateExperienceRangeData(long accumulateExp)
		{
			CharacterGuardianLevel targetData = datas.Values.FirstOrDefault(target => 
				{
					bool checkRangeMin = target.gAccumulationExp + target.gNeedNextExp > accumulateExp;
					bool checkRangeMax = accumulateExp >= target.gAccumulationExp ? true : false;
					return checkRangeMin && checkRangeMax ? true : false;
				}
			);

			if (targetData == null)
			{
				CharacterGuardianLevel maxLevel = datas.Values.LastOrDefault();
				// Only experience at or above the top level's end maps to it; a gap below
				// returns null.
				if( maxLevel != null && accumulateExp >= maxLevel.gAccumulationExp + maxLevel.gNeedNextExp)
					return maxLevel;

				return null;
			}
			else
			{
				return targetData;
			}
		}

		public List<CharacterGuardianLevel> GetDataList()
		{
			return datas.Values.ToList();
		}

		/// <summary>
		/// Keeps the levels at or above nLevel, in a new list.
		/// </summary>
		public List<CharacterGuardianLevel> GetDataList(int nLevel)
		{
			return datas.Values.Where(target => target.guardianlevel >= nLevel).ToList();
		}

		/// <summary>
		/// Adds the gRewardSkillPoint of every level up to and including nLevel. For example,
		/// rewards 1, 1 and 2 for levels 1 to 3 give 4 at level 3, and the result is 0 when nLevel
		/// is below all levels.
		/// </summary>
		public int GetDataSkillPointCount(int nLevel)
		{
			int nCount = 0;
			var DataList = datas.Values.Where(target => target.guardianlevel <= nLevel).ToList(); 
			foreach(CharacterGuardianLevel item in DataList)
			{
				nCount += item.gRewardSkillPoint;
			}

			return nCount;
		}
	
		public int Count
		{
			get { return datas.Count; }
		}
		
		private void PostParse(List<CharacterGuardianLevel> container)
		{
			foreach (CharacterGuardianLevel data in container)
			{
				datas.Add(data.guardianlevel, data);
			}
		}
	}
}
