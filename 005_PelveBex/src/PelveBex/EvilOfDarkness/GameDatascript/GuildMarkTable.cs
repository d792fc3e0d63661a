/*
 * Holds guild mark rows keyed by generalTypeCode, filled from parsed lists through PostParse or
 * singly through AddData. All lookups go through the one dictionary. The loader is built on first
 * use and kept across Clear calls.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildMarkTable : DataTable
    {
        private GuildMarkLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildMark> datas = new Dictionary<int, GuildMark>();

        public GuildMarkTable()
        {

        }

        public override void Clear()
        {
            if (null != datas)
            {
                // Only the rows are dropped; loaderSCSV survives for the next load.
                datas.Clear();
            }
        }

        protected override void LoadBySCSV(string filePath)
        {
            if (null == loaderSCSV)
            {
                loaderSCSV = new GuildMarkLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildMark data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuildMark GetData(int generalTypeCode)
        {
            GuildMark results = null;
            if (false == datas.TryGetValue(generalTypeCode, out results))
            {
                // Null marks an unknown code.
                return null;
            }

            return results;
        }

        public List<GuildMark> GetDataList()
        {
            // The list is new on each call, but its elements are the stored objects, so edits to
            // them change the table's data.
            return datas.Values.ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuildMark> container)
		{
			foreach (var item in container)
			{
                // A repeated generalTypeCode makes Add throw ArgumentException.
                datas.Add( item.generalTypeCode , item );
			}
		}
	}
    #endregion //Table
}
