/*
 * Stores ActClearGradeReward rows keyed by actGeneralCode. They are filled through an
 * ActClearGradeRewardLoaderScsv that is created on the first load and calls back into PostParse.
 * Rows can be found by that key through GetData, or by act number through a scan of every value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using PelveBex.EvilOfDarkness.GameDatascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ActClearGradeRewardTable : DataTable
	{
	    private ActClearGradeRewardLoaderScsv loaderSCSV;

		private Dictionary<int, ActClearGradeReward> datas = new Dictionary<int, ActClearGradeReward> ();

		public ActClearGradeRewardTable ()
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
			    loaderSCSV = new ActClearGradeRewardLoaderScsv(PostParse);

			loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, ActClearGradeReward data) 
		{
			datas.Add(generalTypeCode, data);
		}

		public ActClearGradeReward GetData(int generalTypeCode)
		{
			ActClearGradeReward data = null;
			if (!datas.TryGetValue(generalTypeCode, out data))
				return null;

			return data;
		}

		/// <summary>
		/// Returns the first row whose actNo matches, or null if none does. Dictionary value order
		/// is unspecified, so if two rows share an act number, which one comes back is not fixed.
		/// </summary>
		public ActClearGradeReward GetDataByActNumber(int actNumber)
		{
			return datas.Values.FirstOrDefault(target => target.actNo == actNumber);
		}

		public int Count{ get { return datas.Count; } }

		/// <summary>
		/// A row whose actGeneralCode is already stored makes Dictionary.Add throw, so reload only
		/// after Clear.
		/// </summary>
		private void PostParse(List<ActClearGradeReward> container)
		{
			foreach(ActClearGradeReward data in container)
				datas.Add(data.actGeneralCode, data);
		}
	}
}
