/*
 * Stores dialogue groups keyed by dialogueGroupId and returns a group, or its list of units, by
 * group id. Rows arrive through the loader's PostParse callback or through AddData. GetGroupData
 * does the same lookup as GetData but logs to the Unity console when the id is absent. GetListData
 * relies on it and returns null for a missing group.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StoryDialogueTable : DataTable
    {
        private StoryDialogueLoaderScsv loaderSCSV = null;
        private Dictionary<int, StoryDialogue> datas = new Dictionary<int, StoryDialogue>();
        public StoryDialogueTable()
            : base()
        {
        }
        public override void Clear()
        {
            if (this.datas != null)
                this.datas.Clear();
        }
        protected override void LoadBySCSV(string filePath)//기획자가 만든 scsv 파일 읽기
        {
            if (this.loaderSCSV == null)
                this.loaderSCSV = new StoryDialogueLoaderScsv(new StoryDialogueLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }
        public void AddData(int generalTypeCode, StoryDialogue data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }
        public StoryDialogue GetData(int generalTypeCode)//Data 가져오기
        {
            StoryDialogue ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }
        public StoryDialogue GetGroupData(int storyDialogueGroupID)
        {
            StoryDialogue info = null;
            // A missing id logs a line and gives null.
            if (!this.datas.TryGetValue(storyDialogueGroupID, out info))
            {
                UnityEngine.Debug.Log("data = null");
                return null;
            }

            return info;
        }
        public List<StoryDialogue.Unit> GetListData(int storyDialogueGroupID)
        {
            StoryDialogue info = null;
            // A null here means the id is missing, and the log line has already been written.
            info = GetGroupData(storyDialogueGroupID);

            if (info == null) return null;

            // The same list object held by the group is returned, so edits by the caller change
            // the stored dialogue.
            return info.unitList;
        }
        public int Count
        {
            get { return this.datas.Count; }
        }
        public List<StoryDialogue> List
        {
            // A new list is built on every read.
            get { return this.datas.Values.ToList(); }
        }
        private void PostParse(List<StoryDialogue> container)
        {
            Dictionary<int, StoryDialogue> target = null;
            for (int i = 0; i < container.Count; i++)
            {
                StoryDialogue data = container[i];
                target = this.datas;

                // A repeated dialogue group id throws ArgumentException.
                target.Add(data.dialogueGroupId, data);
            }
        }
    }
}
