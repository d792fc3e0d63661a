/*
 * Base class for the game's data tables. Load chooses a loader by format, and every accessor by
 * default does nothing or returns null until a subclass overrides it.
 */
using UnityEngine;
using static PelveBex.EvilOfDarkness.Define.Datascript;

namespace PelveBex.EvilOfDarkness.GameDatascript
{
	public class DataTable
	{
	    public DataTable()
	    {
	    }

		public virtual void Clear()
		{
			
		}

		public virtual void AddData(params object[] objData) 
		{


		}

		public virtual object GetData()
		{
			return null;
		}

		public virtual object GetListData()
		{
			return null;
		}

		public virtual string GetFileName()
		{
			return null;
		}

		/// <summary>
		/// Only SCSV reaches LoadBySCSV. EXCEL and JSON are accepted but load nothing, so the table
		/// keeps whatever it already held.
		/// </summary>
		public void Load(string filePath, eDatascriptFormat format = eDatascriptFormat.SCSV)
		{
			switch (format)
			{
			case eDatascriptFormat.SCSV:
				LoadBySCSV(filePath);
				break;
			case eDatascriptFormat.EXCEL:
				break;
			case eDatascriptFormat.JSON:
				break;
			}
		}

		protected virtual void LoadBySCSV(string filePath) 
		{


		}

		public virtual void SetData(object objData)
		{
			
		}
	}
}
