/*
 * Stores avatar enchant steps keyed by avatarEnchantIndex, filled through PostParse when the
 * lazily created SCSV loader runs. Lookups other than by index scan all values: one finds the step
 * for an enchant type at its current level, and the others collect every step that shares a
 * current or next level.
 */
using System.Collections.Generic;
using System.Linq;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AvatarEnchantTypeTable : DataTable
	{
		private AvatarEnchantTypeLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, AvatarEnchantType> datas = new Dictionary<int, AvatarEnchantType>();
		
		public AvatarEnchantTypeTable()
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
				loaderSCSV = new AvatarEnchantTypeLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, AvatarEnchantType data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		public AvatarEnchantType GetData(int generalTypeCode)
		{
			AvatarEnchantType data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}

		/// <summary>
		/// Returns the first step, in enumeration order, whose avatarEnchantType and
		/// currentEnchantLevel both equal the arguments, or null. For example, type 2 at level 3
		/// matches only a row holding 2 and 3.
		/// </summary>
		public AvatarEnchantType GetNowEnchantLevelData(int avatarEnchantType, int enchantLv)
		{
			return datas.Values.FirstOrDefault(target => 
				{
					bool classType = target.avatarEnchantType == avatarEnchantType ? true : false;											
					bool currentLevel = target.currentEnchantLevel == enchantLv ? true : false;				
					return classType && currentLevel ? true : false;
				}
			);
		}

		/// <summary>
		/// Matches nextEnchantLevel only, ignoring enchant type, and returns an empty list when
		/// nothing matches.
		/// </summary>
		public List<AvatarEnchantType> GetNextData(int nNextEnchantLevel)
		{
			return datas.Values.Where(target => target.nextEnchantLevel == nNextEnchantLevel).ToList();
		}

		public List<AvatarEnchantType> GetNowData(int nCurrentEnchantLevel)
		{
			return datas.Values.Where(target => target.currentEnchantLevel == nCurrentEnchantLevel).ToList();
		}

		public int Count
		{
			get { return datas.Count; }
		}
		
		/// <summary>
		/// Rows sharing an avatarEnchantIndex make Dictionary.Add throw.
		/// </summary>
		private void PostParse(List<AvatarEnchantType> container)
		{
			foreach (AvatarEnchantType data in container)
			{
				datas.Add(data.avatarEnchantIndex, data);
			}
		}
	}
}
