/*
 * Stores skill event rows keyed by skillCode and returns one by key. LoadBySCSV lazily creates a
 * loader with PostParse as its callback, and PostParse adds each parsed row; AddData adds one row
 * under a caller-given key.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class SkillEventTable : DataTable
	{
		private Dictionary<int, SkillEvent> datas = new Dictionary<int, SkillEvent>();
		private SkillEventLoaderScsv loaderSCSV = null;

		public SkillEventTable()
		{
		}

		public override void Clear()
		{
			if (this.datas != null)
			{
				this.datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (this.loaderSCSV == null)
			{
				this.loaderSCSV = new SkillEventLoaderScsv(new SkillEventLoaderScsv.ParseCallback(this.PostParse));
			}
			this.loaderSCSV.Load(filePath);
		}

		public void AddData(int generalTypeCode, SkillEvent data)
		{
			this.datas.Add(generalTypeCode, data);
		}

		public SkillEvent GetData(int generalTypeCode)
		{
			SkillEvent result = null;
			// TryGetValue gives a direct keyed lookup; a missing code returns null instead of
			// throwing.
			if (!this.datas.TryGetValue(generalTypeCode, out result))
			{
				return null;
			}
			return result;
		}

		public int Count
		{
			get
			{
				return this.datas.Count;
			}
		}

		private void PostParse(List<SkillEvent> container)
		{
			foreach (SkillEvent current in container)
			{
				this.datas.Add(current.skillCode, current);
			}
		}
	}
}
