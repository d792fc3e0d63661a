/*
 * Keeps town rows keyed by generalTypeCode, filled through the loader's PostParse callback or
 * through AddData, and returns one row by code, or null when the code is absent. Both fill paths
 * use Dictionary.Add, so a code already present throws ArgumentException and a reload needs Clear
 * first.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TownTable : DataTable
    {
        private TownLoaderScsv loaderSCSV = null;

        private Dictionary<int, Town> datas = new Dictionary<int, Town>();

        public TownTable()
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
            // Built once and reused, keeping PostParse as the callback for later loads.
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TownLoaderScsv(new TownLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, Town data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public Town GetData(int generalTypeCode)//Data 가져오기
        {
            Town ret = null;

            // An absent code returns null rather than throwing.
            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }



        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<Town> container)
        {
            Dictionary<int, Town> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                Town data = container[i];

                target = this.datas;

                target.Add(data.generalTypeCode, data);
            }
        }
    }
}
