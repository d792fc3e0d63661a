/*
 * Stores guild skill rows keyed by generalTypeCode and also answers queries across all rows by
 * optionCode. Those queries pick the row for one skill level or find the highest level an option
 * reaches. The optionCode queries scan every value on each call. The loader is created on first
 * load with PostParse and reused. Reloading without Clear throws on the first repeated code.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildSkillTable : DataTable
    {
        private GuildSkillLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildSkill> datas = new Dictionary<int, GuildSkill>();

        public GuildSkillTable()
        {

        }

        public override void Clear()
        {
            if (null != datas)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new GuildSkillLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildSkill data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuildSkill GetData(int generalTypeCode)
        {
            GuildSkill results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public GuildSkill GetData(int optionCode, int skillLevel)
        {
            // Linear scan that returns the first row in enumeration order matching both optionCode
            // and skillEnchant, or null. If two rows share that pair, which one wins depends on
            // dictionary order.
            return datas.Values.FirstOrDefault(target => (target.optionCode == optionCode) && (target.skillEnchant == skillLevel));
        }

        public List<GuildSkill> GetDataList()
        {
            return datas.Values.ToList();
        }

        public int SkillMaxLevel(int optionCode)
        {
            // Where followed by ToList never yields null, so only the Count test matters. With no
            // rows for the option the method returns 0, which a caller cannot tell apart from a
            // real maximum of 0.
            List<GuildSkill> allSkills = datas.Values.Where(target => target.optionCode == optionCode).ToList();
            if ((null == allSkills) || (allSkills.Count == 0))
            {
                return 0;
            }

            // The descending sort puts the highest skillEnchant first. For example, enchants 1, 3
            // and 2 become 3, 2, 1, and the method returns 3.
            allSkills = allSkills.OrderByDescending(target => target.skillEnchant).ToList();
            return allSkills.FirstOrDefault().skillEnchant;
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuildSkill> container)
		{
			foreach (var item in container)
			{
				// A repeated generalTypeCode throws ArgumentException.
				datas.Add(item.generalTypeCode, item);
			}
		}
	}

    #endregion //Table
}
