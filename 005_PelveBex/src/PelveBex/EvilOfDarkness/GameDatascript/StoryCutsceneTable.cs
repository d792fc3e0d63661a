/*
 * Stores cutscene groups keyed by storyCutSceneGroupId and hands out a group, or its unit list, by
 * group id. Rows come from the loader's PostParse callback or from AddData. GetData and
 * GetGroupData read the same dictionary by the same key, but the group lookup also writes a
 * console line when the id is missing. GetListData builds on the group lookup.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StoryCutsceneTable : DataTable
    {
        private StoryCutsceneLoaderScsv loaderSCSV = null;
        private Dictionary<int, StoryCutscene> datas = new Dictionary<int, StoryCutscene>();
        public StoryCutsceneTable()
            : base()
        {
        }
        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }
        protected override void LoadBySCSV(string filePath)
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new StoryCutsceneLoaderScsv(new StoryCutsceneLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }
        public void AddData(int generalTypeCode, StoryCutscene data)
        {
            this.datas.Add(generalTypeCode, data);
        }
        public StoryCutscene GetData(int generalTypeCode)//Data 가져오기
        {
            StoryCutscene ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }
        public StoryCutscene GetGroupData(int questDataGroupID)
        {
            StoryCutscene info = null;
            // A missing id logs a line and returns null instead of throwing.
            if (!this.datas.TryGetValue(questDataGroupID, out info))
            {
                UnityEngine.Debug.Log("data = null");
                return null;
            }

            return info;
        }
        public List<StoryCutscene.Unit> GetListData(int questDataGroupID)
        {
            StoryCutscene info = null;
            // Goes through GetGroupData, so a missing id also produces its log line here.
            info = GetGroupData(questDataGroupID);

            if (info == null) return null;

            // Returns the group's own unitList rather than a copy, so changes made by the caller
            // are seen by later reads.
            return info.unitList;
        }
        public int Count
        {
            get { return this.datas.Count; }
        }
        public List<StoryCutscene> List
        {
            get { return this.datas.Values.ToList(); }
        }
        private void PostParse(List<StoryCutscene> container)
        {
            Dictionary<int, StoryCutscene> target = null;
            for (int i = 0; i < container.Count; i++)
            {
                StoryCutscene data = container[i];
                target = this.datas;

                // Keyed by group id, so the table holds one entry per group and a repeated group
                // id throws ArgumentException.
                target.Add(data.storyCutSceneGroupId, data);
            }
        }
    }
}
