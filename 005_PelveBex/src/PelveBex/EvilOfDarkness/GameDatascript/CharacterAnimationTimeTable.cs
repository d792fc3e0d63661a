/*
 * Keeps character animation timing rows keyed by generalTypeCode, filled by PostParse, which the
 * lazily created SCSV loader receives as its callback. Clear empties the rows but keeps the loader
 * for the next load.
 */
using System.Collections.Generic;


namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class CharacterAnimationTimeTable : DataTable
	{
		private CharacterAnimationTimeLoaderScsv loaderSCSV = null;
		
		private Dictionary<int, CharacterAnimationTime> datas = new Dictionary<int, CharacterAnimationTime>();
		
		public CharacterAnimationTimeTable()
		{}
		
		public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}
		
		/// <summary>
		/// Calling this again without Clear re-adds the same codes, and Dictionary.Add throws on
		/// the first duplicate.
		/// </summary>
		protected override void LoadBySCSV(string filePath)
		{
			if (null == loaderSCSV) 
			{
				loaderSCSV = new CharacterAnimationTimeLoaderScsv(this.PostParse);
			}
			loaderSCSV.Load(filePath);
		}
		
		public void AddData(int generalTypeCode, CharacterAnimationTime data)
		{
			datas.Add(generalTypeCode, data);
		}
		
		/// <summary>
		/// Returns null, not an exception, for an unknown code.
		/// </summary>
		public CharacterAnimationTime GetData(int generalTypeCode)
		{
			CharacterAnimationTime data = null;
			
			if (datas.TryGetValue(generalTypeCode, out data) == false)
			{
				return null;
			}
			
			return data;
		}
		
		public int Count
		{
			get { return datas.Count; }
		}
		
		private void PostParse(List<CharacterAnimationTime> container)
		{
			foreach (CharacterAnimationTime data in container)
			{
				datas.Add(data.generalTypeCode, data);
			}
		}
	}
}
