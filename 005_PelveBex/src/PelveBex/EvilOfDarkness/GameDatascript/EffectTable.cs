/*
 * Maps effect names to Effect rows, with lookups by exact, case-sensitive string key. Rows arrive
 * from the EffectLoaderScsv, which is created on first load and given PostParse as its callback,
 * or one at a time through AddData. Names that were never added give null from GetData.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class EffectTable : DataTable
    {
        private EffectLoaderScsv loaderSCSV = null;  
        private Dictionary<string, Effect> datas = new Dictionary<string, Effect>();

        //-------------------------------------------------------------
		public EffectTable()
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
                loaderSCSV = new EffectLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(string name, Effect data)
        {
            // Four spellings of a no-sound marker become an empty string before storing; any other
            // spelling, such as "NODATA", is kept as it is.
            if(data.sound == "NoData" || data.sound == "nodata" || data.sound == "None_Data" || data.sound == "none_data")
            {
                data.sound = string.Empty;
            }
            // Add throws if the name is already present, after data.sound has already been
            // changed.
            datas.Add(name, data);
        }

        public Effect GetData(string name)
        {
            Effect pEffect = null;
            if (false == datas.TryGetValue(name, out pEffect))
            {
                return null;
            }

            return pEffect;
        }

        //-------------------------------------------------------------
        public int Count
        {
            get { return datas.Count; }
        }


        //-------------------------------------------------------------
        private void PostParse(List<Effect> container)
        {
            foreach (Effect target in container)
            {
                // Rows added here skip the sound check in AddData and are stored as the loader
                // gave them.
                datas.Add(target.name, target);
            }
        }
    }
}
