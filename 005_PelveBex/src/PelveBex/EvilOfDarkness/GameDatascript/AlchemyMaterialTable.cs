/*
 * Stores AlchemyMaterial records keyed by alchemyMaterialGroupId, loaded through a lazily created
 * AlchemyMaterialLoaderScsv that calls PostParse. GetGroupData returns a record and GetListData
 * returns its unitList. Both log the requested code, and any miss, to the Unity console.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.Define;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class AlchemyMaterialTable : DataTable
	{
	    private AlchemyMaterialLoaderScsv loaderSCSV;

		private Dictionary<int, AlchemyMaterial> datas = new Dictionary<int, AlchemyMaterial> ();

		public AlchemyMaterialTable ()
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
			    loaderSCSV = new AlchemyMaterialLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, AlchemyMaterial data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public AlchemyMaterial GetData(int generalTypeCode)
		{
			AlchemyMaterial data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		public AlchemyMaterial GetGroupData(int alchemyMaterialGroupID)
		{
            Debug.Log("alchemyMaterialGroupID : " + alchemyMaterialGroupID);
			AlchemyMaterial data = null;
			if (!datas.TryGetValue(alchemyMaterialGroupID, out data))
			{
				Debug.Log("data = null");
				return null;
			}

			return data;
		}

        
        /// <summary>
        /// The argument is used as an alchemyMaterialGroupId key. An unknown group gives null;
        /// otherwise the record's own unitList is returned, not a copy.
        /// </summary>
        public List<AlchemyMaterial.Unit> GetListData(int craftDialogueGroupID)
		{
			Debug.Log("craftDialogueGroupID : " + craftDialogueGroupID);
			AlchemyMaterial data = null;
			data = GetGroupData(craftDialogueGroupID);
			
			if(data == null)
				return null;
			

            return data.unitList;
		}
		


		public int Count{ get { return datas.Count; } }
        
        /// <summary>
        /// Each read builds a new list of every record, in the dictionary's unspecified order.
        /// </summary>
        public List<AlchemyMaterial> List { get { return datas.Values.ToList(); } }
		private void PostParse(List<AlchemyMaterial> container)
		{
			foreach(AlchemyMaterial data in container)
				datas.Add(data.alchemyMaterialGroupId, data);
		}
	}
}
