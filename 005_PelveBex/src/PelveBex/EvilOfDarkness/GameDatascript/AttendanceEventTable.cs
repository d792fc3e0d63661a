/*
 * Stores AttendanceEvent records keyed by eventGroupCode. They are loaded through a lazily created
 * AttendanceEventLoaderScsv whose callback is PostParse, and read back through GetData and Count.
 */
using System.Collections.Generic;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AttendanceEventTable : DataTable
	{
	    private AttendanceEventLoaderScsv loaderSCSV;

		private Dictionary<int, AttendanceEvent> datas = new Dictionary<int, AttendanceEvent> ();

		public AttendanceEventTable ()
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
			    loaderSCSV = new AttendanceEventLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, AttendanceEvent data) 
		{
			datas.Add(generalTypeCode, data);
		}

		/// <summary>
		/// The argument is matched against the eventGroupCode keys set in PostParse; an unknown
		/// code returns null.
		/// </summary>
		public AttendanceEvent GetData(int rewardGeneralCode)
		{
			AttendanceEvent data = null;
			if (!datas.TryGetValue(rewardGeneralCode, out data))
				return null;

			return data;
		}


		public int Count{ get { return datas.Count; } }

		private void PostParse(List<AttendanceEvent> container)
		{
			// A repeated eventGroupCode makes Dictionary.Add throw, so Clear must run before
			// reloading.
			foreach(AttendanceEvent data in container)
				datas.Add(data.eventGroupCode, data);
		}
	}
}
