/*
 * Stores guild level rows keyed by level. PostParse uses item.level as the key and GetData looks
 * up by level. AddData stores under whatever int the caller passes, whatever its parameter name
 * says. The loader is created lazily with PostParse and reused. Clear empties the rows but keeps
 * the loader, so the table must be cleared before it is loaded a second time.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    #region Table

    public sealed class GuildLevelExperienceTable : DataTable
    {
        private GuildLevelExperienceLoaderScsv loaderSCSV = null;
        private Dictionary<int, GuildLevelExperience> datas = new Dictionary<int, GuildLevelExperience>();

        public GuildLevelExperienceTable()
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
                loaderSCSV = new GuildLevelExperienceLoaderScsv(this.PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, GuildLevelExperience data)
        {
            datas.Add(generalTypeCode, data);
        }

        public GuildLevelExperience GetData(int level)
        {
            GuildLevelExperience results = null;
            // A level that no row defines returns null instead of throwing.
            if (false == datas.TryGetValue(level, out results))
            {
                return null;
            }

            return results;
        }

        public List<GuildLevelExperience> GetDataList()
        {
            return datas.Values.ToList();
        }

        public int Count
        {
            get
            {
                return datas.Count;
            }
        }

		private void PostParse(List<GuildLevelExperience> container)
		{
			foreach (var item in container)
			{
				// A file that repeats a level throws ArgumentException at the repeated row.
				datas.Add(item.level, item);
			}
		}
	}


	#endregion // Table
}
