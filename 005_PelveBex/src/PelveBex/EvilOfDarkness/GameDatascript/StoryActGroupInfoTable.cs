/*
 * Holds story act group rows keyed by generalTypeCode and picks rows by act number and character
 * class, where rows marked All match any class. Rows come through the loader's PostParse callback
 * or through AddData. GetByClass writes its inputs, and each row's test results, to the Unity
 * console as it scans. List hands out a fresh copy of all rows on every read.
 */
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StoryActGroupInfoTable : DataTable
    {
        private StoryActGroupInfoLoaderScsv loaderSCSV = null;
        private Dictionary<int, StoryActGroupInfo> datas = new Dictionary<int, StoryActGroupInfo>();
        public StoryActGroupInfoTable()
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
                this.loaderSCSV = new StoryActGroupInfoLoaderScsv(new StoryActGroupInfoLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }
        public void AddData(int generalTypeCode, StoryActGroupInfo data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }
        public StoryActGroupInfo GetData(int generalTypeCode)//Data 가져오기
        {
            StoryActGroupInfo ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public StoryActGroupInfo GetByClass(int actNumber, global::PelveBex.EvilOfDarkness.Define.Character.eClass classType)
        {
            UnityEngine.Debug.Log("actNumber : " + actNumber);
            UnityEngine.Debug.Log("classType : " + classType);
            // FirstOrDefault stops at the first row matching both act and class, so the log shows
            // tests only up to that row, and null comes back when none match. If a class row and
            // an All row both exist for the act, whichever is enumerated first wins.
            return this.datas.Values.FirstOrDefault(target =>
            {
                bool isEqualClassType = (target.requiredClass == classType || target.requiredClass == Define.Character.eClass.All);
                bool isEqualActNumber = (target.actNumber == actNumber);

                UnityEngine.Debug.Log("isEqualClassType : " + isEqualClassType);
                UnityEngine.Debug.Log("isActNumber : " + isEqualActNumber);
                return (isEqualClassType && isEqualActNumber) ? true : false;
            });
        }

        public List<StoryActGroupInfo> Search(global::PelveBex.EvilOfDarkness.Define.Character.eClass classType)
        {
            // Returns every act group for the class plus the All rows in a new list, which is
            // empty when none match.
            return this.datas.Values.Where(target => target.requiredClass == classType || target.requiredClass == Define.Character.eClass.All).ToList();
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        public List<StoryActGroupInfo> List
        {
            // Each read builds a new list, so reading it in a loop copies the whole table every
            // time.
            get { return this.datas.Values.ToList(); }
        }

        private void PostParse(List<StoryActGroupInfo> container)
        {
            Dictionary<int, StoryActGroupInfo> target = null;
            for (int i = 0; i < container.Count; i++)
            {
                StoryActGroupInfo data = container[i];
                target = this.datas;

                // A duplicate generalTypeCode throws ArgumentException.
                target.Add(data.generalTypeCode, data);
            }
        }
    }
}
