using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Main quest titles in file order; the last one marks the end of all quests.
    /// </summary>
    public sealed class QuestTitleInfoTable : DataTable
    {
        private List<QuestTitleInfo>    datas = new List<QuestTitleInfo>();
        private QuestTitleInfoLoaderScsv loaderSCSV;

        public QuestTitleInfoTable() { }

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
                loaderSCSV = new QuestTitleInfoLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// The title whose quest data group is groupId, or null.
        /// </summary>
        public QuestTitleInfo GetDataByGroupID(int groupId)
        {
            return datas.FirstOrDefault(target => target.questDataGroupId == groupId);
        }

        /// <summary>
        /// The table's own list, in file order.
        /// </summary>
        public List<QuestTitleInfo> GetDataList()
        {
            return datas;
        }

        /// <summary>
        /// The titles of one act in file order, as a new list.
        /// </summary>
        public List<QuestTitleInfo> GetActGroupDatas(int actNumber)
        {
            return datas.Where(target => target.actNumber == actNumber).ToList();
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<QuestTitleInfo> container)
        {
            datas.AddRange(container);
        }
    }
}
