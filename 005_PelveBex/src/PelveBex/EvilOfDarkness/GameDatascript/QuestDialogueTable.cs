/*
 * Reads quest dialogue groups from an SCSV file into a dictionary keyed by questDialogueGroupId.
 * LoadBySCSV passes the file to a loader built on first use, and that loader hands the parsed
 * groups to PostParse. GetListData then returns a group's unitList.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Quest dialogue groups keyed by questDialogueGroupId.
    /// </summary>
    public sealed class QuestDialogueTable : DataTable
    {
        private Dictionary<int, QuestDialogue>  datas = new Dictionary<int, QuestDialogue>();
        private QuestDialogueLoaderScsv         loaderSCSV;

        public QuestDialogueTable() { }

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
                loaderSCSV = new QuestDialogueLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        /// <summary>
        /// The group's lines in file order, or null when the group is absent.
        /// </summary>
        public List<QuestDialogue.Unit> GetListData(int questDialogueGroupId)
        {
            QuestDialogue data = null;

            if (!datas.TryGetValue(questDialogueGroupId, out data))
            {
                return null;
            }
            // The stored list itself is returned, not a copy, so a caller that changes it changes
            // the table's data.
            return data.unitList;
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<QuestDialogue> container)
        {
            foreach (var data in container)
            {
                // A repeated group id throws on Add, and LoadBySCSV does not clear datas itself.
                datas.Add(data.questDialogueGroupId, data);
            }
        }
    }
}
