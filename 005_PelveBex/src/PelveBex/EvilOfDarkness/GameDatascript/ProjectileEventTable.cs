/*
 * Keeps ProjectileEvent records from an SCSV file in a dictionary. LoadBySCSV hands the file to a
 * loader made once, the loader calls PostParse with the parsed list, and GetData and Count read
 * the dictionary.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	/// <summary>
	/// Projectile event groups keyed by keyName; the loader already merges rows of one key.
	/// </summary>
	public sealed class ProjectileEventTable : DataTable
	{
		private Dictionary<string, ProjectileEvent> datas = new Dictionary<string, ProjectileEvent>();
		private ProjectileEventLoaderScsv loaderSCSV = null;

		public ProjectileEventTable()
		{
		}

		public override void Clear()
		{
			if (this.datas != null)
				this.datas.Clear();
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (this.loaderSCSV == null)
				this.loaderSCSV = new ProjectileEventLoaderScsv(new ProjectileEventLoaderScsv.ParseCallback(this.PostParse));

			this.loaderSCSV.Load(filePath);
		}

		public ProjectileEvent GetData(string keyName)
		{
			ProjectileEvent data = null;
			if (!this.datas.TryGetValue(keyName, out data))
				return null;

			return data;
		}

		public int Count { get { return this.datas.Count; } }

		private void PostParse(List<ProjectileEvent> container)
		{
			foreach (ProjectileEvent data in container)
				this.datas.Add(data.keyName, data);
		}
	}
}
