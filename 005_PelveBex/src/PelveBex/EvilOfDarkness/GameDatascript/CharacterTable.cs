/*
 * Holds character rows keyed by generalTypeCode, filled by PostParse from the SCSV loader. Rows
 * can be looked up by code or by class, and GetPlayersData gathers the rows whose class is one of
 * four listed classes.
 */
using System.Collections.Generic;
using System.Linq;
using static PelveBex.EvilOfDarkness.Define.Character;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class CharacterTable : DataTable
	{
		private CharacterLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, Character> datas = new Dictionary<int, Character>();
		
		public CharacterTable()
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
				loaderSCSV = new CharacterLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		/// <summary>
		/// Four placeholder spellings of an icon name become an empty string before insertion. Rows
		/// that come in through PostParse are stored without this step.
		/// </summary>
		public void AddData(int generalTypeCode, Character data)
		{
			if (data.iconImageName == "NoData" || data.iconImageName == "nodata" || data.iconImageName == "None_Data" || data.iconImageName == "none_data")
			{
				data.iconImageName = string.Empty;
			}
			
			datas.Add(generalTypeCode, data);
		}
		
		public Character GetData(int generalTypeCode)
		{
			Character data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		/// <summary>
		/// Returns the first character of the class in enumeration order, or null. Other rows of
		/// the same class cannot be reached this way.
		/// </summary>
		public Character GetDataByClass(eClass classType)
		{
			return datas.Values.FirstOrDefault(character => character.classType == classType);
		}
		
		/// <summary>
		/// Builds a new list of the rows whose class is WARRIOR, RANGER, THEIF or WIZARD and leaves
		/// out every other class.
		/// </summary>
		public System.Collections.Generic.List<Character> GetPlayersData()
		{
			List<Character> playerList = new List<Character>();
			foreach (Character pData in datas.Values)
			{
				if (pData.classType == eClass.WARRIOR ||
				    pData.classType == eClass.RANGER ||
				    pData.classType == eClass.THEIF ||
				    pData.classType == eClass.WIZARD)
				{
					playerList.Add(pData);
				}
			}
			
			return playerList;
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		private void PostParse(List<Character> container)
		{
			foreach (Character data in container)
			{
				datas.Add(data.generalTypeCode, data);
			}
		}
	}
}
