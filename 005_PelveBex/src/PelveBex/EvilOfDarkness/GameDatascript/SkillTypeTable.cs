/*
 * Holds skill rows in memory and answers lookups by key, by skill code, and by character class and
 * skill group. A loader is built on the first load with PostParse as its callback, and the rows it
 * hands back are added to the dictionary. AddData can add more rows under a key the caller
 * chooses. Every query reads the same dictionary, so Clear empties what all of them see, and a row
 * whose requiredClass is All matches every class in the class queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class SkillTypeTable : DataTable
    {
        /// <summary>
        /// Created on the first LoadBySCSV and reused by later loads, so PostParse stays the
        /// callback for the table's lifetime.
        /// </summary>
        private SkillTypeLoaderScsv loaderSCSV = null;

        /// <summary>
        /// Rows loaded from file are keyed by skillCode, while AddData uses whatever key the caller
        /// passes.
        /// </summary>
        private Dictionary<int, SkillType> datas = new Dictionary<int, SkillType>();

        public SkillTypeTable()
            : base()
        {
        }

        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }

        protected override void LoadBySCSV(string filePath)//기획자가 만든 scsv 파일 읽기
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new SkillTypeLoaderScsv(new SkillTypeLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, SkillType data)//Data만들어서 넣기
        {
            // Dictionary.Add throws ArgumentException if the key is already present, including a
            // key that came from the file.
            this.datas.Add(generalTypeCode, data);
        }

        public SkillType GetData(int generalTypeCode)//Data 가져오기
        {
            SkillType ret = null;

            // A missing key yields null rather than an exception.
            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        //-------------------------------------------------------

        public SkillType GetDataBySkillCode(int skillCode)
        {
            // Scans every row, so the key used to store a row does not matter here. It returns the
            // first match in enumeration order, or null when none match.
            return this.datas.Values.FirstOrDefault(skillType => skillType.skillCode == skillCode);
        }
        public List<SkillType> GetCharacterClassSkills(global::PelveBex.EvilOfDarkness.Define.Character.eClass characterClass)
        {
            if ((this.datas == null) || (this.datas.Count < 0))
                return null;

            // Example: with rows for Warrior, Mage and All, asking for Warrior returns the Warrior
            // and All rows in a new list.
            return this.datas.Values.Where(target => (target.requiredClass == characterClass || target.requiredClass == Define.Character.eClass.All) == true).ToList();
        }

        public List<SkillType> GetCharacterClassSkillsInGroup(global::PelveBex.EvilOfDarkness.Define.Character.eClass characterClass, TableEnum.eSkillType skillType)
        {
            if ((this.datas == null) || (this.datas.Count < 0))
                return null;

            return this.datas.Values.Where(target =>
            {
                bool isClass = (target.requiredClass == characterClass || target.requiredClass == Define.Character.eClass.All) ? true : false;
                bool isType = (target.skillType == skillType) ? true : false;

                return (isClass && isType) ? true : false;
            }).ToList();
        }
        public List<SkillType> GetCharacterClassSkillsInGroups(global::PelveBex.EvilOfDarkness.Define.Character.eClass characterClass, TableEnum.eSkillType[] skillTypes)
        {
            if ((this.datas == null) || (this.datas.Count < 0))
                return null;

            List<SkillType> retList = new List<SkillType>();
            List<SkillType> datasList = this.datas.Values.ToList();
            foreach (SkillType data in datasList)
            {
                // Rows for another class are skipped before the group test, and All rows are kept
                // for any class.
                if (data.requiredClass != characterClass && data.requiredClass != Define.Character.eClass.All)
                    continue;

                // The break stops at the first matching group, so a row is added at most once even
                // if skillTypes lists its group twice. An empty array yields an empty list.
                foreach (TableEnum.eSkillType type in skillTypes)
                    if (data.skillType == type)
                    {
                        retList.Add(data);
                        break;
                    }
            }
            return retList;
        }
        //-------------------------------------------------------

        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<SkillType> container)
        {
            Dictionary<int, SkillType> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                SkillType data = container[i];

                target = this.datas;

                // A repeated skillCode throws ArgumentException, so loading the same file again
                // without Clear fails at the first row already present.
                target.Add(data.skillCode, data);
            }
        }
    }
}
