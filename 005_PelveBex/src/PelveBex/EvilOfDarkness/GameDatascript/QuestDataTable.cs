using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    /// <summary>
    /// Quest steps grouped by questGroupId, groups and steps in file order. The step after the last
    /// one of a group is the first step of the next group.
    /// </summary>
    public sealed class QuestDataTable : DataTable
    {
        private List<QuestData>     datas = new List<QuestData>();
        private QuestDataLoaderScsv loaderSCSV;

        public QuestDataTable() { }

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
                loaderSCSV = new QuestDataLoaderScsv(PostParse);
            }

            loaderSCSV.Load(filePath);
        }

        private QuestData GetData(int questGroupId)
        {
            return datas.FirstOrDefault(target => target.questGroupId == questGroupId);
        }

        public QuestData GetDataFirst()
        {
            return datas.FirstOrDefault();
        }

        /// <summary>
        /// The step generalTypeCode of group groupId, or null.
        /// </summary>
        public QuestData.Unit GetUnitData(int groupId, int generalTypeCode)
        {
            QuestData data = GetData(groupId);
            if (data == null || data.unitList == null)
            {
                return null;
            }
            return data.unitList.FirstOrDefault(target => target.generalTypeCode == generalTypeCode);
        }

        /// <summary>
        /// The step after generalTypeCode of group groupId: the next one of the group, else the
        /// first one of the next group; null after the last step or for an unknown step.
        /// </summary>
        public QuestData.Unit GetNextUnitData(int groupId, int generalTypeCode)
        {
            int groupIndex = datas.FindIndex(target => target.questGroupId == groupId);
            if (groupIndex < 0 || datas[groupIndex].unitList == null)
            {
                return null;
            }

            List<QuestData.Unit> units = datas[groupIndex].unitList;
            int unitIndex = units.FindIndex(target => target.generalTypeCode == generalTypeCode);
            if (unitIndex < 0)
            {
                return null;
            }
            if (unitIndex + 1 < units.Count)
            {
                return units[unitIndex + 1];
            }

            for (int i = groupIndex + 1; i < datas.Count; i++)
            {
                if (datas[i].unitList != null && datas[i].unitList.Count > 0)
                {
                    return datas[i].unitList[0];
                }
            }
            return null;
        }

        /// <summary>
        /// The main quest title of the group that holds unit, or null.
        /// </summary>
        public QuestTitleInfo GetMainQuestData(QuestData.Unit unit)
        {
            if (unit == null)
            {
                return null;
            }

            QuestData data = datas.FirstOrDefault(target => target.unitList != null && target.unitList.Contains(unit));
            if (data == null)
            {
                return null;
            }
            return EodGameDatascriptManager.Get.QuestTitleInfoTable.GetDataByGroupID(data.questGroupId);
        }

        public int Count
        {
            get { return datas.Count; }
        }

        private void PostParse(List<QuestData> container)
        {
            datas.AddRange(container);
        }
    }
}
