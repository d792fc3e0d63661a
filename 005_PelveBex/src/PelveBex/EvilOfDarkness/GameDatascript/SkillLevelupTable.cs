/*
 * Stores skill level-up rows keyed by skillCode and picks one SkillCode entry from a skill's
 * skillCodeList by level, optionally narrowed by a projectile key. Both GetSkillLevel overloads go
 * through GetData and return null when the skill or the entry is missing.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class SkillLevelupTable : DataTable
	{
		private Dictionary<int, SkillLevelup> datas = new Dictionary<int, SkillLevelup>();
		private SkillLevelupLoaderScsv loaderSCSV = null;

		public SkillLevelupTable()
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
				this.loaderSCSV = new SkillLevelupLoaderScsv(new SkillLevelupLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, SkillLevelup data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public SkillLevelup.SkillCode GetSkillLevel(int skillCode, string projectileKey, int nSkillLevel)
		{
			SkillLevelup data = this.GetData(skillCode);
			if (data == null)
			{
				return null;
			}
			// Both keyName and skillLevel must match; the first such entry in list order wins.
			return data.skillCodeList.Find((SkillLevelup.SkillCode target) => target.keyName == projectileKey && target.skillLevel == nSkillLevel);
		}

		public SkillLevelup.SkillCode GetSkillLevel(int skillCode, int nSkillLevel)
		{
			SkillLevelup data = this.GetData(skillCode);
			if (data == null)
			{
				return null;
			}
			// Ignores keyName, so when several entries share this level the first in list order is
			// returned.
			return data.skillCodeList.Find((SkillLevelup.SkillCode target) => target.skillLevel == nSkillLevel);
		}

		public SkillLevelup GetData(int generalTypeCode)
		{
			SkillLevelup result = null;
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

		private void PostParse(List<SkillLevelup> container)
		{
			foreach (SkillLevelup current in container)
			{
				// Dictionary.Add throws on a repeated skillCode.
				this.datas.Add(current.skillCode, current);
			}
		}
	}
}
