/*
 * Loads rune option groups from an SCSV file into a dictionary keyed by runeOptionGroupId, via a
 * loader created on first load that passes the parsed groups to PostParse.
 * GetRuneOptionByEquipType builds on GetData: it finds the group, then searches its groupList for
 * one equipment type.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Rune option groups keyed by runeOptionGroupId; each group lists one option per equipment
    /// type.
    /// </summary>
    public sealed class RuneOptionGroupTable : DataTable
    {
        private RuneOptionGroupLoaderScsv loaderSCSV = null;
        private Dictionary<long, RuneOptionGroup> datas = new Dictionary<long, RuneOptionGroup>();

        public RuneOptionGroupTable()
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
                loaderSCSV = new RuneOptionGroupLoaderScsv(this.PostParse);
            }
            loaderSCSV.Load(filePath);
        }

        public RuneOptionGroup GetData(long runeOptionGroupId)
        {
            RuneOptionGroup result = null;
            if (false == datas.TryGetValue(runeOptionGroupId, out result))
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// The group's first option for equipType, or null when the group or the type is absent.
        /// </summary>
        public RuneOptionGroup.Group GetRuneOptionByEquipType(long runeOptionGroupId, eEquipType equipType)
        {
            RuneOptionGroup group = GetData(runeOptionGroupId);
            // A group loaded without a groupList gives null here, instead of throwing inside
            // FirstOrDefault.
            if (group == null || group.groupList == null)
            {
                return null;
            }
            // This is a linear search in list order. If two entries share an equipType, the
            // earlier one is returned.
            return group.groupList.FirstOrDefault(target => target.equipType == equipType);
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<RuneOptionGroup> container)
        {
            foreach (var item in container)
            {
                // A repeated runeOptionGroupId throws on Add.
                datas.Add(item.runeOptionGroupId, item);
            }
        }
    }
}
