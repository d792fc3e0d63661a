/*
 * Holds tooltip tutorial rows keyed by generalTypeCode and finds them by the UI state position
 * they belong to. Rows arrive through the loader's PostParse callback or through AddData. The
 * state-position queries scan every row: one returns all matches in a new list and the other
 * returns only the first. List copies the whole table on each read.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TooltipTutorialDataTable : DataTable
    {
        private TooltipTutorialDataLoaderScsv loaderSCSV = null;

        private Dictionary<int, TooltipTutorialData> datas = new Dictionary<int, TooltipTutorialData>();

        public TooltipTutorialDataTable()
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
                this.loaderSCSV = new TooltipTutorialDataLoaderScsv(new TooltipTutorialDataLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TooltipTutorialData data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public TooltipTutorialData GetData(int generalTypeCode)//Data 가져오기
        {
            TooltipTutorialData ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }


        //--------------------------------------------------------------------------
        public List<TooltipTutorialData> GetDataByStatePosition(eStatePosition statePosition)
        {
            // Returns an empty list, never null, when no row has this position.
            return this.datas.Values.Where(target => target.eUiStatePosition == statePosition).ToList();
        }
        public TooltipTutorialData GetDataByStatePositionFirst(eStatePosition statePosition)
        {
            // Stops at the first match in enumeration order and returns null when none match.
            // Example: if two rows share a position, only the one enumerated first is returned.
            return this.datas.Values.Where(target => target.eUiStatePosition == statePosition).FirstOrDefault();
        }

        //--------------------------------------------------------------------------
        public int Count
        {
            get { return this.datas.Count; }
        }
        public List<TooltipTutorialData> List
        {
            // Built anew on every read.
            get { return this.datas.Values.ToList(); }
        }

        private void PostParse(List<TooltipTutorialData> container)
        {
            Dictionary<int, TooltipTutorialData> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                TooltipTutorialData data = container[i];

                target = this.datas;

                // A repeated generalTypeCode throws ArgumentException.
                target.Add(data.generalTypeCode, data);
            }
        }
    }
}
