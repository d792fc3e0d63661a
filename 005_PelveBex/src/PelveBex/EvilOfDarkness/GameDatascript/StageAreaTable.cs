/*
 * Holds stage area rows keyed by areaGeneralTypeCode, filled through the loader callback PostParse
 * or through AddData. Callers can fetch one area by key, or list the areas of a stage either by
 * owning stage code or by game mode. Both list queries scan every row and return a new list, which
 * is empty when nothing matches, so changing the list does not change the table.
 */
using System.Collections.Generic;
using System.Linq;

using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class StageAreaTable : DataTable
    {
        private StageAreaLoaderScsv loaderSCSV = null;

        private Dictionary<int, StageArea> datas = new Dictionary<int, StageArea>();

        public StageAreaTable()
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
                this.loaderSCSV = new StageAreaLoaderScsv(new StageAreaLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, StageArea data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public StageArea GetData(int generalTypeCode)//Data 가져오기
        {
            StageArea ret = null;

            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }

        public List<StageArea> GetAreasInStage(int stageCode)
        {
            // Example: with areas 101 and 102 owned by stage 10 and area 103 owned by stage 20, a
            // stageCode of 10 returns areas 101 and 102.
            return this.datas.Values.Where(target => target.ownerStage == stageCode).ToList();
        }

        public List<StageArea> GetAreasInStage(TableEnum.eInGameMode stageType)
        {
            // This overload takes the mode enum rather than an int, so passing an int literal
            // picks the stage-code version above.
            return this.datas.Values.Where(target => target.stageType == stageType).ToList();
        }

        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<StageArea> container)
        {
            Dictionary<int, StageArea> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                StageArea data = container[i];

                target = this.datas;

                // A duplicate area code throws ArgumentException and ends the load.
                target.Add(data.areaGeneralTypeCode, data);
            }
        }
    }
}
