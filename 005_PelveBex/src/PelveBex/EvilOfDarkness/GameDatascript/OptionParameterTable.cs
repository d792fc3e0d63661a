namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

	public sealed class OptionParameterTable : DataTable
	{
        private Dictionary<int, OptionParameter> datas = new Dictionary<int, OptionParameter>();
        private OptionParameterLoaderScsv loaderSCSV;

		public OptionParameterTable()
		{
		}

        public override void Clear()
		{
			if (datas != null)
			{
				datas.Clear();
			}
		}

		protected override void LoadBySCSV(string filePath)
		{
			if (loaderSCSV == null)
			{
                loaderSCSV = new OptionParameterLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        public void AddData(int generalTypeCode, OptionParameter data)
		{
            datas.Add(generalTypeCode, data);
		}

        public OptionParameter GetData(int generalTypeCode)
		{
            OptionParameter data = null;
            if (!datas.TryGetValue(generalTypeCode, out data))
            {
                return null;
            }

            return data;
		}

        public OptionParameter GetDataByDivision(int divisionCode)
        {
            // A linear scan over the values on the same field the dictionary is keyed on. Because
            // keys are unique, it finds the same row GetData would, or null.
            return datas.Values.FirstOrDefault(optionParameter => optionParameter.optionDivision == divisionCode);
        }

        public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<OptionParameter> container)
		{
			foreach (var value in container)
			{
                // optionDivision is the key, so two rows with the same division make Add throw.
                datas.Add(value.optionDivision, value);
			}
		}
    }
}
