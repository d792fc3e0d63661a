/*
 * Keeps ServerListData rows keyed by serVerGtc after SCSV parsing and derives a one-based server
 * number from them. Rows enter through PostParse, the callback given to the lazily created loader,
 * or through AddData, and GetData looks one up by key. GetServerNumber works on the List property
 * and skips rows whose serverType is Reserve or QA. It then reports where the requested row falls
 * among the remaining rows. A repeated key during loading makes Dictionary.Add throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
    public sealed class ServerListDataTable : DataTable
    {
        private ServerListDataLoaderScsv   loaderSCSV = null;
        Dictionary<int, ServerListData> datas = new Dictionary<int, ServerListData>();

        public ServerListDataTable()
        {
        }

        //----------------------------------------------------------------------
        public override void Clear()
        {
            if (datas != null)
	        {
                datas.Clear();
	        }
        }

        //----------------------------------------------------------------------
        protected override void LoadBySCSV(string filePath)
        {
            if (loaderSCSV == null)
	        {
                loaderSCSV = new ServerListDataLoaderScsv(PostParse);
	        }
            loaderSCSV.Load(filePath);
        }

        //----------------------------------------------------------------------
        public void AddData(int generalTypeCode, ServerListData data)
        {
            datas.Add(generalTypeCode, data);
        }

        //----------------------------------------------------------------------
        public ServerListData GetData(int generalTypeCode)
        {
            ServerListData data = null;
            if (datas.TryGetValue(generalTypeCode, out data) == false)
            {
                return null;
            }
            return data;
        }

        /// <summary>
        /// Returns 0 when the code is unknown or the row is Reserve or QA. Otherwise it returns the
        /// 1-based position among the remaining rows in dictionary value order. Example: values A
        /// (other type), B (QA) and C (other type), with the code of C, give the filtered list [A,
        /// C], index 1, result 2.
        /// </summary>
        public int GetServerNumber(int generalTypeCode)
        {
            // Scans the values instead of using the dictionary key, matching on serVerGtc, the
            // same field PostParse keys by.
            ServerListData data =   List.FirstOrDefault(target =>
                                    {
                                        return target.serVerGtc == generalTypeCode;
                                    });
            if (data == null)
            {
                return 0;
            }

            if (data.serverType == eDataDownLoadAddressType.Reserve ||
                data.serverType == eDataDownLoadAddressType.QA)
            {
                return 0;
            }

            List<ServerListData> currentDatas = List.FindAll(target =>
            {
                return  target.serverType != eDataDownLoadAddressType.Reserve &&
                        target.serverType != eDataDownLoadAddressType.QA;
            });
            if (currentDatas == null)
            {
                return 0;
            }
            // Compares by reference; data passed the same filter, so it is present in
            // currentDatas.
            return currentDatas.FindIndex(target => 
            {
                return target == data;
            }) + 1;
        }
        //----------------------------------------------------------------------
        public int Count { get { return datas.Count; } }
        /// <summary>
        /// Builds a new list on every read, so GetServerNumber builds two separate lists per call.
        /// </summary>
        public List<ServerListData> List { get { return datas.Values.ToList<ServerListData>(); } }
        //----------------------------------------------------------------------
        private void PostParse(List<ServerListData> container)
        {
            foreach (var data in container)
	        {
                datas.Add(data.serVerGtc, data);
	        }
        }
    }
}
