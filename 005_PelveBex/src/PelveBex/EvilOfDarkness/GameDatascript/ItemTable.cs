/*
 * Keeps item rows keyed by generalTypeCode. Besides direct lookup, it offers scans of all values
 * by equipType, grade and requiredClass. Single-row queries return the first match in enumeration
 * order or null, and Search returns a new list. The loader is built lazily with PostParse and
 * kept, and reloading without Clear throws on a repeated code.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class ItemTable : DataTable
    {
        private ItemLoaderScsv loaderSCSV = null;
        private Dictionary<int, Item> datas = new Dictionary<int, Item>();

        public ItemTable()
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
                loaderSCSV = new ItemLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, Item data)
        {
            datas.Add(generalTypeCode, data);
        }

        public Item GetData(int generalTypeCode)
        {
            Item results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                return null;
            }

            return results;
        }

        public Item GetItemType(eEquipType equipType)
        {
            // Ignores grade and class, so among several rows of one equip type the pick depends on
            // dictionary order.
            return datas.Values.FirstOrDefault(target => (target.equipType == equipType));
        }

        public Item SearchFirst(eEquipType equipType, Define.Item.eGrade grade)
        {
            // Returns null when no row has both this equipType and grade.
            return datas.Values.FirstOrDefault(target => ((target.equipType == equipType) &&
                                                           (target.grade == grade)));
        }

        public List<Item> Search(Define.Character.eClass classType, eEquipType equipType, Define.Item.eGrade grade)
        {
            // A row matches the class when its requiredClass equals classType or converts to int
            // -2, which admits it for every classType. For example, a row with requiredClass -2
            // and matching equip type and grade is returned whatever class is passed. Equip type
            // and grade must match exactly.
            return (from target in datas.Values
                    where ((target.requiredClass == classType || (int)target.requiredClass == -2)) &&
                          ((target.equipType == equipType) ? true : false) &&
                          ((target.grade == grade) ? true : false)
                    select target).ToList();
        }

        public List<Item> AllItems
        {
            get
            {
                // A new list on every read; the item objects inside are the stored ones.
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

		private void PostParse(List<Item> container)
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
