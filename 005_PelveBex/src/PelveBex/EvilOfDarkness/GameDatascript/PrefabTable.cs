/*
 * Keeps prefab rows keyed by general type code, filled by a lazily created SCSV loader that passes
 * its parsed list to PostParse, or one at a time through AddData.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class PrefabTable : DataTable
    {
        private Dictionary<int, Prefab> datas = new Dictionary<int, Prefab>();
        private PrefabLoaderScsv loaderSCSV = null;

        public PrefabTable() : base()
		{
		}

		public override void Clear ()
		{
			if (datas != null)
				datas.Clear ();
		}

		protected override void LoadBySCSV ( string filePath )
		{
			if (loaderSCSV == null)
				loaderSCSV = new PrefabLoaderScsv (PostParse);
			
			loaderSCSV.Load (filePath);
		}

        public void AddData(int generalTypeCode, Prefab data)
        {
            datas.Add(generalTypeCode, data);
        }

        public Prefab GetData(int generalTypeCode)
        {
            Prefab data = null;

            if (datas.TryGetValue(generalTypeCode, out data) == false)
                return null;

            return data;
        }

		public int Count { get { return datas.Count; } }

        private void PostParse( List< Prefab > container )
        {
            // Rows are keyed by their own generalTypeCode, so a duplicate code makes
            // Dictionary.Add throw, and GetData returns null for unknown codes.
            foreach( Prefab data in container )
                datas.Add( data.generalTypeCode , data );
        }
	}
}
