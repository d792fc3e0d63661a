/*
 * Maps an applyAiCode to an ApplyAI record, loaded through a lazily created ApplyAILoaderScsv that
 * passes parsed records to PostParse. The only lookup, GetDataList, returns the record's
 * applyCodeList directly, or null for an unknown code; there is no getter for a single record.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ApplyAITable : DataTable
	{
	    private ApplyAILoaderScsv loaderSCSV;

		private Dictionary<int, ApplyAI> datas = new Dictionary<int, ApplyAI> ();

		public ApplyAITable ()
	    {
		}

		public override void Clear()
		{
			if(datas != null)
				datas.Clear();
		}

		protected override void LoadBySCSV(string filePath) 
		{
			if (loaderSCSV == null)
			    loaderSCSV = new ApplyAILoaderScsv(PostParse);

            Debug.Log("filePath : " + filePath);
			loaderSCSV.Load(filePath);
		}

		public void AddData(int applyAicode, ApplyAI data) 
		{
			datas.Add(applyAicode, data);
		}
        
        public List<ApplyAI.ApplyCode> GetDataList(int applyAiCode)
        {
            ApplyAI data = null;
			if (!datas.TryGetValue(applyAiCode, out data))
				return null;

			return data.applyCodeList;
        }

	    public int Count{ get { return datas.Count; } }

		private void PostParse(List<ApplyAI> container)
		{
			// Rows are keyed by applyAiCode, and a repeated code throws from Dictionary.Add.
			foreach(ApplyAI data in container)
				datas.Add(data.applyAiCode, data);
		}
	}
}
