namespace PelveBex.EvilOfDarkness.GameDatascript
{
    using System.Collections.Generic;
    using UnityEngine;

    public sealed class OptionItemRandomTable : DataTable
    {
        private Dictionary<long, OptionItemRandom> datas = new Dictionary<long, OptionItemRandom>();
        private OptionItemRandomLoaderScsv loaderSCSV;

        public OptionItemRandomTable()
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
                loaderSCSV = new OptionItemRandomLoaderScsv(PostParse);
            }


            loaderSCSV.Load(filePath);
        }

        public void AddData(long generalTypeCode, OptionItemRandom data)
        {
            datas.Add(generalTypeCode, data);
        }

        public OptionItemRandom GetData(long generalTypeCode)
        {
            OptionItemRandom data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
        }

        /// <summary>
        /// Returns null both when the id is unknown and when no Group in the row has the division,
        /// so callers cannot tell these two cases apart from the result.
        /// </summary>
        public OptionItemRandom.Group GetOptionItemRandomByDivision(long generalTypeCode,int divisionIndex)
        {
            OptionItemRandom data = GetData(generalTypeCode);
            if(data == null)
            {
                return null;
            }

            // List.Find scans in list order and gives the first Group whose optionDivision equals
            // divisionIndex, so later duplicates are never returned.
            return data.groupList.Find(target => target.optionDivision == divisionIndex);
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<OptionItemRandom> container)
        {
            foreach (var value in container)
            {
                // A repeated id makes Add throw.
                datas.Add(value.optionRandomGroupId, value);
            }
        }
    }
}
