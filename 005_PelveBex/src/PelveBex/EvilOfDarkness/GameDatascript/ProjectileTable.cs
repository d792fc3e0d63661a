/*
 * Stores projectile rows keyed by name, filled by a lazily built SCSV loader through PostParse or
 * by AddData. AddData turns placeholder text in six effect and sound fields into empty strings
 * before storing. PostParse stores parsed rows keyed by keyName without that step.
 */
using System.Collections.Generic;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class ProjectileTable : DataTable
    {
        private Dictionary<string, Projectile> datas = new Dictionary<string, Projectile>();
        private ProjectileLoaderScsv loaderSCSV = null;

        public ProjectileTable() : base()
		{
		}

		public override void Clear ()
		{
			if (datas != null)
				datas.Clear ();
		}

		protected override void LoadBySCSV ( string filePath )
		{
			if (loaderSCSV == null)
				loaderSCSV = new ProjectileLoaderScsv (PostParse);
			
			loaderSCSV.Load (filePath);
		}

        /// <summary>
        /// Each of the six fields is blanked only when it equals one of four placeholder spellings
        /// with exact case, so a value like "NODATA" stays as is; the passed row is changed in
        /// place.
        /// </summary>
        public void AddData(string name, Projectile data)
        {
            //NoData
            if (data.bodyEffect == "NoData" || data.bodyEffect == "nodata" || data.bodyEffect == "None_Data" || data.bodyEffect == "none_data")
                data.bodyEffect = string.Empty;

            if (data.splashHitEffect == "NoData" || data.splashHitEffect == "nodata" || data.splashHitEffect == "None_Data" || data.splashHitEffect == "none_data")
                data.splashHitEffect = string.Empty;

            if (data.hitProjectile == "NoData" || data.hitProjectile == "nodata" || data.hitProjectile == "None_Data" || data.hitProjectile == "none_data")
                data.hitProjectile = string.Empty;

            if (data.hitedShake == "NoData" || data.hitedShake == "nodata" || data.hitedShake == "None_Data" || data.hitedShake == "none_data")
                data.hitedShake = string.Empty;

            if (data.hitSound == "NoData" || data.hitSound == "nodata" || data.hitSound == "None_Data" || data.hitSound == "none_data")
                data.hitSound = string.Empty;

            if (data.hitTargetAttatchHeadEffect == "NoData" || data.hitTargetAttatchHeadEffect == "nodata" || data.hitTargetAttatchHeadEffect == "None_Data" || data.hitTargetAttatchHeadEffect == "none_data")
                data.hitTargetAttatchHeadEffect = string.Empty;

            // Adding a name already present makes Dictionary.Add throw, after the fields above
            // have already been blanked.
            datas.Add(name, data);
        }

        public Projectile GetData(string name)
        {
            Projectile data = null;

            if (datas.TryGetValue(name, out data) == false)
                return null;

            return data;
        }

		public int Count { get { return datas.Count; } }

        private void PostParse( List< Projectile > container )
        {
            // Loaded rows are keyed by keyName, so two rows with the same keyName make
            // Dictionary.Add throw.
            foreach( Projectile data in container )
                datas.Add( data.keyName , data );
        }
	}
}
