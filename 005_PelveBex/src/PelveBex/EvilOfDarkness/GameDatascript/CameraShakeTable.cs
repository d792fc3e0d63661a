/*
 * Keeps camera shake settings keyed by their name string, filled by PostParse when the SCSV loader
 * runs, and returns them by name.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class CameraShakeTable : DataTable
	{
		private CameraShakeLoaderScsv loaderSCSV = null;
		
		private Dictionary<string, CameraShake> datas = new Dictionary<string, CameraShake>();
		
		public CameraShakeTable()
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
				loaderSCSV = new CameraShakeLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(string name, CameraShake data)
		{
			datas.Add(name, data);
		}
		
		/// <summary>
		/// Returns null for an unknown name. A null name makes TryGetValue throw
		/// ArgumentNullException, as it does for any Dictionary key.
		/// </summary>
		public CameraShake GetData(string name)
		{
			CameraShake data = null;
			
			if (datas.TryGetValue(name, out data) == false)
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
		/// Two rows with the same name make Dictionary.Add throw.
		/// </summary>
		private void PostParse(List<CameraShake> container)
		{
			foreach (CameraShake data in container)
			{
				datas.Add(data.name, data);
			}
		}
	}
}
