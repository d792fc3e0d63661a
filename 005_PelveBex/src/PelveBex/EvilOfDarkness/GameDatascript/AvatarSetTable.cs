/*
 * Holds avatar set rows keyed by avatarSetIndex, filled by PostParse as the SCSV loader's
 * callback. Sets can also be found by class and set number, or all sets of a class listed, and
 * both of these scan every value.
 */
using System.Collections.Generic;
using System.Linq;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AvatarSetTable : DataTable
	{
		private AvatarSetLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, AvatarSet> datas = new Dictionary<int, AvatarSet>();
		
		public AvatarSetTable()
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
				loaderSCSV = new AvatarSetLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, AvatarSet data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public AvatarSet GetData(int generalTypeCode)
		{
			AvatarSet data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}

		/// <summary>
		/// This overload ignores the key: it returns the first set, in enumeration order, whose
		/// classType and setNumber both equal the arguments, or null.
		/// </summary>
		public AvatarSet GetData(eClass classType, int setNumber)
		{
			return datas.Values.FirstOrDefault(target => 
				{
					bool classTypeCheck = target.classType == classType ? true : false;
					bool orderNumber = target.setNumber == setNumber ? true : false;
					return classTypeCheck && orderNumber ? true : false;
				}
			);
		}

		/// <summary>
		/// Returns a fresh list, which is empty when the class has no sets.
		/// </summary>
		public List<AvatarSet> GetDatas(eClass classType)
		{
			return datas.Values.Where(target => target.classType == classType).ToList();
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// Rows with a repeated avatarSetIndex make Dictionary.Add throw.
		/// </summary>
		private void PostParse(List<AvatarSet> container)
		{
			foreach (AvatarSet data in container)
			{
				datas.Add(data.avatarSetIndex, data);
			}
		}
	}
}
