/*
 * Keeps attendance rewards keyed by rewardGeneralCode after an SCSV load, where PostParse is the
 * loader's callback that fills the dictionary. Besides lookup by code, it answers linear scans
 * over all values by attendance type and attendance number.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AttendanceRewardTable : DataTable
	{
		private AttendanceRewardLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, AttendanceReward> datas = new Dictionary<int, AttendanceReward>();
		
		public AttendanceRewardTable()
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
				loaderSCSV = new AttendanceRewardLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, AttendanceReward data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public AttendanceReward GetData(int rewardGeneralCode)
		{
			AttendanceReward data = null;
			
			if (datas.TryGetValue(rewardGeneralCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		/// <summary>
		/// Scans every reward and returns the first, in dictionary enumeration order, whose type
		/// and attendanceNum both match, or null when none does.
		/// </summary>
		public AttendanceReward GetDataByTypeAndIndex(eAttendanceType attendanceType, sbyte attendanceIndex)
		{
			return datas.Values.FirstOrDefault(target => target.attendanceType == attendanceType &&
			                                             target.attendanceNum == attendanceIndex);
		}
		
		/// <summary>
		/// Returns a new list, empty rather than null, when no reward has the type.
		/// </summary>
		public List<AttendanceReward> GetDatasByAttendaceType(eAttendanceType attendanceType)
		{
			return datas.Values.Where(target => target.attendanceType == attendanceType).ToList();
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// A repeated rewardGeneralCode makes Dictionary.Add throw and stops the rest of the batch.
		/// </summary>
		private void PostParse(List<AttendanceReward> container)
		{
			foreach (AttendanceReward data in container)
			{
				datas.Add(data.rewardGeneralCode, data);
			}
		}
	}
}
