/*
 * Stores skill rows keyed by generalTypeCode and answers per-character queries by filtering every
 * row. Rows arrive through the loader's PostParse callback or through AddData; each list query
 * builds a new list from a full scan of the dictionary values, in enumeration order.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class SkillTable : DataTable
	{
		private Dictionary<int, Skill> datas = new Dictionary<int, Skill>();
		private SkillLoaderScsv loaderSCSV = null;

		public SkillTable()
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
				this.loaderSCSV = new SkillLoaderScsv(new SkillLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, Skill data)
		{
			// The four placeholder spellings are turned into an empty string before storing; rows
			// added by PostParse skip this step and keep cameraTrigger as loaded.
			if (data.cameraTrigger == "NoData" || data.cameraTrigger == "nodata" || data.cameraTrigger == "None_Data" || data.cameraTrigger == "none_data")
			{
				data.cameraTrigger = string.Empty;
			}
			this.datas.Add(generalTypeCode, data);
		}

		public Skill GetData(int generalTypeCode)
		{
			Skill result = null;
			if (!this.datas.TryGetValue(generalTypeCode, out result))
			{
				return null;
			}
			return result;
		}

		public List<Skill> GetBasicSkills(int characterCode)
		{
			// Basic skills are those with isCombo set; GetNonBasicSkills returns the rest of the
			// same character's skills.
			return (from target in this.datas.Values
					where target.characterCode == characterCode && target.isCombo
					select target).ToList<Skill>();
		}

		public List<Skill> GetNonBasicSkills(int characterCode)
		{
			return (from target in this.datas.Values
					where target.characterCode == characterCode && !target.isCombo
					select target).ToList<Skill>();
		}

		public List<Skill> GetActiveSkills(int characterCode, TableEnum.eSkillType skilType)
		{
			// Same filter as GetSkillsInGroup: character code plus exact skill type.
			return (from data in this.datas.Values
					where data.characterCode == characterCode && data.skillType == skilType
					select data).ToList<Skill>();
		}

		public Skill GetNormalAndActiveFirstSkill(int characterCode)
		{
			Skill skill = null;
			// Returns the first ACTIVE or NORMAL skill of the character in enumeration order, or
			// null when there is none.
			foreach (Skill current in this.datas.Values)
			{
				if (current.characterCode == characterCode && (current.skillType == TableEnum.eSkillType.ACTIVE || current.skillType == TableEnum.eSkillType.NORMAL))
				{
					skill = current;
					break;
				}
			}
			return skill;
		}

		public List<Skill> GetSkillsInGroup(int characterCode, TableEnum.eSkillType skillSlotType)
		{
			return (from target in this.datas.Values
					where target.characterCode == characterCode && target.skillType == skillSlotType
					select target).ToList<Skill>();
		}

		public int Count
		{
			get
			{
				return this.datas.Count;
			}
		}

		private void PostParse(List<Skill> container)
		{
			foreach (Skill current in container)
			{
				this.datas.Add(current.generalTypeCode, current);
			}
		}
	}
}
