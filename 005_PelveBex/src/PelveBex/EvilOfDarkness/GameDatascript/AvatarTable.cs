/*
 * Holds avatar items keyed by avatarIndex, filled through PostParse when the SCSV loader runs.
 * Apart from lookup by index, it filters all values by class, or by class and equipment type
 * together.
 */
using System.Collections.Generic;
using System.Linq;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AvatarTable : DataTable
	{
		private AvatarLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, Avatar> datas = new Dictionary<int, Avatar>();
		
		public AvatarTable()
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
				loaderSCSV = new AvatarLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, Avatar data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public Avatar GetData(int generalTypeCode)
		{
			Avatar data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}

        /// <summary>
        /// Both classType and equipType must match, and the result is a new list that is empty when
        /// no avatar fits.
        /// </summary>
        public System.Collections.Generic.List<Avatar> GetParticularEquipments(eClass classType,eEquipType equipType)
        {
            return datas.Values.Where(target => target.classType == classType && target.equipType == equipType).ToList();
        }

        public List<Avatar> GetDatasByClassType(eClass classType)
        {
            return datas.Values.Where(target => target.classType == classType).ToList();
        }

		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// Dictionary.Add throws if two rows share an avatarIndex, and the rows after it in the
		/// batch are then not added.
		/// </summary>
		private void PostParse(List<Avatar> container)
		{
			foreach (Avatar data in container)
			{
				datas.Add(data.avatarIndex, data);
			}
		}
	}
}
