/*
 * Holds player level experience rows keyed by level. Rows come from AddData or from an SCSV loader
 * whose parsed list is handed back to PostParse. Lookups go by exact level, or by an accumulated
 * experience total that is matched to the row whose span contains it.
 */
using System.Collections.Generic;
using System.Linq;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public sealed class PlayerLevelExperienceTable : DataTable
    {

		Dictionary< int, PlayerLevelExperience > datas = new Dictionary< int, PlayerLevelExperience >();
		private PlayerLevelExperienceLoaderScsv loaderSCSV = null;

		public PlayerLevelExperienceTable() : base()
		{
		}

		public override void Clear ()
		{
			if (datas != null)
				datas.Clear ();
		}

		protected override void LoadBySCSV ( string filePath )
		{
			// The loader is built on the first load and reused after that, and its callback feeds
			// parsed rows into this table's dictionary.
			if (loaderSCSV == null)
				loaderSCSV = new PlayerLevelExperienceLoaderScsv (PostParse);
			
			loaderSCSV.Load (filePath);
		}

		public void AddData (int level, PlayerLevelExperience data)
		{
			datas.Add (level, data);
		}

        public PlayerLevelExperience GetData(int level)
        {
            PlayerLevelExperience data = null;

            if (datas.TryGetValue(level, out data) == false)
                return null;

            return data;
        }

        public PlayerLevelExperience GetAccumulateExperienceRangeData( long accumulateExp )
        {
            // A row covers needExperience up to, but not including, needExperience +
            // needExperienceToNextLevel; e.g. a row starting at 100 with 50 to next covers
            // 100..149, so 150 falls to the next row.
            PlayerLevelExperience data = datas.Values.FirstOrDefault( target => ( target.needExperience + target.needExperienceToNextLevel > accumulateExp && !(accumulateExp < target.needExperience) ) );

            if( data == null )
            {
                // When no span matches, a total at or past the end of the last enumerated row is
                // clamped to that row.
                PlayerLevelExperience lastData = datas.Values.LastOrDefault();

                // A total below the first row's start returns null.
                if( lastData != null && accumulateExp >= ( lastData.needExperience + lastData.needExperienceToNextLevel ) )
                    return lastData;
                else
                    return null;
            }
            else
                return data;
        }


        public List<PlayerLevelExperience> GetDataList()
        {
            return datas.Values.ToList();
        }

        public List<PlayerLevelExperience> GetDataList( int nLevel )
        {
            return datas.Values.Where( target => target.level >= nLevel ).ToList();
        }



		public int Count { get { return datas.Count; } }

        private void PostParse( List< PlayerLevelExperience > container )
        {
            // Keys come from each row's level, so a repeated level makes Dictionary.Add throw.
            foreach( PlayerLevelExperience data in container )
                datas.Add( data.level, data );
        }
	}
}
