/*
 * Keeps test user rows in a dictionary keyed by userGenerelCode, filled by the loader's PostParse
 * callback or by AddData, and looks them up by that code, returning null when a code is absent.
 * Dictionary.Add throws ArgumentException on duplicates, so reloading without calling Clear first
 * fails at the first code already present.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class TestUserInfoTable : DataTable
    {
        private TestUserInfoLoaderScsv loaderSCSV = null;

        private Dictionary<int, TestUserInfo> datas = new Dictionary<int, TestUserInfo>();

        public TestUserInfoTable()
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
            // Built once and reused, so later loads keep PostParse as the callback.
            if (this.loaderSCSV == null)
                this.loaderSCSV = new TestUserInfoLoaderScsv(new TestUserInfoLoaderScsv.ParseCallback(this.PostParse));

            this.loaderSCSV.Load(filePath);
        }

        public void AddData(int generalTypeCode, TestUserInfo data)//Data만들어서 넣기
        {
            this.datas.Add(generalTypeCode, data);
        }

        public TestUserInfo GetData(int generalTypeCode)//Data 가져오기
        {
            TestUserInfo ret = null;

            // An absent code gives null.
            if (this.datas.TryGetValue(generalTypeCode, out ret) == false)
                return null;

            return ret;
        }


        public int Count
        {
            get { return this.datas.Count; }
        }

        private void PostParse(List<TestUserInfo> container)
        {
            Dictionary<int, TestUserInfo> target = null;

            for (int i = 0; i < container.Count; i++)
            {
                TestUserInfo data = container[i];

                target = this.datas;

                // Rows are keyed by their userGenerelCode field, so a repeated value in the file
                // throws ArgumentException.
                target.Add(data.userGenerelCode, data);
            }
        }
    }
}
