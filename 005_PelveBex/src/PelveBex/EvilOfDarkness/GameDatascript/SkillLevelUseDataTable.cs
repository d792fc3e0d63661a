/*
 * Stores per-skill level usage data keyed by generalTypeCode and resolves one level entry for a
 * skill. GetSkillLevelUseDatae goes through GetData, then searches that skill's levelDataList.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class SkillLevelUseDataTable : DataTable
	{
		private Dictionary<int, SkillLevelUseData> datas = new Dictionary<int, SkillLevelUseData>();
		private SkillLevelUseDataLoaderScsv loaderSCSV = null;

		public SkillLevelUseDataTable()
		{
		}

		public override void Clear()
		{
			if (this.datas != null)
			{
				this.datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (this.loaderSCSV == null)
			{
				this.loaderSCSV = new SkillLevelUseDataLoaderScsv(new SkillLevelUseDataLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, SkillLevelUseData data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public SkillLevelUseData.LevelData GetSkillLevelUseDatae(int skillCode, int nSkillLevel)
		{
			// Level 0 is read as level 1, so asking for level 0 of a skill returns the same entry
			// as asking for level 1.
			if (nSkillLevel == 0)
				{ nSkillLevel = 1; }
			SkillLevelUseData data = this.GetData(skillCode);
			if (data == null)
			{
				return null;
			}
			// List.Find returns the first entry with that level, or null when the skill has no
			// entry at that level.
			return data.levelDataList.Find((SkillLevelUseData.LevelData target) => target.skillLevel == nSkillLevel);
		}

		public SkillLevelUseData GetData(int generalTypeCode)
		{
			SkillLevelUseData result = null;
			if (!this.datas.TryGetValue(generalTypeCode, out result))
			{
				return null;
			}
			return result;
		}

		public int Count
		{
			get
			{
				return this.datas.Count;
			}
		}

		private void PostParse(List<SkillLevelUseData> container)
		{
			foreach (SkillLevelUseData current in container)
			{
				this.datas.Add(current.generalTypeCode, current);
			}
		}
	}
}
