/*
 * Holds attendance event groups in memory, keyed by eventGroupCode when loaded from an SCSV file.
 * LoadBySCSV creates one loader per table on first use and gives it PostParse as the callback that
 * fills the dictionary, and GetData then reads from it.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AttendanceEventGroupTable : DataTable
	{
		private AttendanceEventGroupLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, AttendanceEventGroup> datas = new Dictionary<int, AttendanceEventGroup>();
		
		public AttendanceEventGroupTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new AttendanceEventGroupLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, AttendanceEventGroup data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public AttendanceEventGroup GetData(int rewardGeneralCode)
		{
			AttendanceEventGroup data = null;
			
			if (datas.TryGetValue(rewardGeneralCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// Dictionary.Add throws on a repeated eventGroupCode, so loading the same file twice needs
		/// Clear first.
		/// </summary>
		private void PostParse(List<AttendanceEventGroup> container)
		{
			foreach (AttendanceEventGroup data in container)
			{
				datas.Add(data.eventGroupCode, data);
			}
		}
	}
}
