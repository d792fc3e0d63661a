namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    public sealed class PassiveSkillTable : DataTable
    {
        private Dictionary<int, PassiveSkill> datas = new Dictionary<int, PassiveSkill>();
        private PassiveSkillLoaderScsv loaderSCSV;

        public PassiveSkillTable()
        {
        }

        public override void Clear()
        {
            if (datas != null)
            {
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
            {
                loaderSCSV = new PassiveSkillLoaderScsv(PostParse);
            }
            
            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, PassiveSkill data)
        {
            datas.Add(generalTypeCode, data);
        }

        /// <summary>
        /// The argument is matched against the skillCode keys that PostParse stores.
        /// </summary>
        public PassiveSkill GetData(int generalTypeCode)
        {
            PassiveSkill data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        public List<PassiveSkill> GetPassiveSkillsByCharacterCode(int characterCode)
        {
            // Scans all rows and returns a new list, which is empty when the character has no
            // rows.
            return datas.Values.Where(target => target.characterCode == characterCode).ToList();
        }

        public List<PassiveSkill> GetGuardianSkill()
        {
            // Applies the same filter as GetPassiveSkillsByCharacterCode with characterCode fixed
            // at 0, so GetPassiveSkillsByCharacterCode(0) returns the same rows.
            return datas.Values.Where(target => target.characterCode == 0).ToList();
        }

        private void PostParse(List<PassiveSkill> container)
        {
            foreach (var value in container)
            {
                // Repeated skill codes make Add throw.
                datas.Add(value.skillCode, value);
            }
        }
    }
}
