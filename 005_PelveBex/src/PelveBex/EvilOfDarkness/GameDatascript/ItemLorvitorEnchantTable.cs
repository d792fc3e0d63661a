/*
 * Holds lorvitor enchant rows keyed by generalTypeCode and adds searches across all rows by
 * equipType, grade and valueFlag. Each search scans every value on each call. Single-row searches
 * return the first match in enumeration order or null, and the list search returns a new, possibly
 * empty list. The loader is created lazily with PostParse and reused, and reloading without Clear
 * throws on a repeated code.
 */
using System.Collections.Generic;
using System.Linq;
using static PelveBex.EvilOfDarkness.Define.Item;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemLorvitorEnchantTable : DataTable
    {
        private ItemLorvitorEnchantLoaderScsv loaderSCSV = null;
        private Dictionary<int, ItemLorvitorEnchant> datas = new Dictionary<int, ItemLorvitorEnchant>();

        public ItemLorvitorEnchantTable()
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
                loaderSCSV = new ItemLorvitorEnchantLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, ItemLorvitorEnchant data)
        {
            datas.Add(generalTypeCode, data);
        }

        public ItemLorvitorEnchant GetData(int generalTypeCode)
        {
            ItemLorvitorEnchant results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public ItemLorvitorEnchant GetItemType(global::eEquipType equipType)
        {
            // Matches on equipType alone, ignoring grade and valueFlag. When one equip type has
            // several grades, which row comes back depends on dictionary order.
            return datas.Values.FirstOrDefault(target => (target.equipType == equipType));
        }

        public ItemLorvitorEnchant GetItemTypeByGrade(eEquipType equipType, eGrade grade, int itemValueFlag)
        {
            // All three fields must match. Returns null when no row does.
            return datas.Values.FirstOrDefault(target => ((target.equipType == equipType) &&
                                                           (target.grade == grade) &&
                                                           (target.valueFlag == itemValueFlag)));
        }

        public List<ItemLorvitorEnchant> Search(eEquipType equipType, eGrade grade)
        {
            // Each ternary yields the same bool as its comparison. The result is a new list, empty
            // when nothing matches.
            return (from target in datas.Values
                    where ((target.equipType == equipType) ? true : false) &&
                          ((target.grade == grade) ? true : false)
                    select target).ToList();
        }

        public List<ItemLorvitorEnchant> AllItems
        {
            get
            {
                // Builds a fresh list on every read, so callers reading it repeatedly should keep
                // one copy.
                return datas.Values.ToList();
            }
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<ItemLorvitorEnchant> container)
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
