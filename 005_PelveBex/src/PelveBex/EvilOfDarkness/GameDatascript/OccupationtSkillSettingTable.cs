namespace PelveBex.EvilOfDarkness.GameDatascript
{
	using System.Collections.Generic;
    using UnityEngine;
    using System.Linq;

    public sealed class OccupationtSkillSettingTable : DataTable
	{
        private Dictionary<int, OccupationtSkillSetting> datas = new Dictionary<int, OccupationtSkillSetting>();
        private OccupationtSkillSettingLoaderScsv loaderSCSV;

		public OccupationtSkillSettingTable()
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
                loaderSCSV = new OccupationtSkillSettingLoaderScsv(PostParse);
			}


			loaderSCSV.Load(filePath);
		}

        /// <summary>
        /// The key given here is stored alongside the loaded skillCode keys that GetData matches
        /// against, so it must not equal one of them.
        /// </summary>
        public void AddData(int generalTypeCode, OccupationtSkillSetting data)
		{
            datas.Add(generalTypeCode, data);
		}

        public OccupationtSkillSetting GetData(int skillCode)
		{
            OccupationtSkillSetting data = null;
            if (!datas.TryGetValue(skillCode, out data))
            {
                return null;
            }

            return data;
		}
        public OccupationtSkillSetting GetDataRequiredClass(Define.Character.eClass classType)
        {
            // Returns only the first row, in enumeration order, whose requiredClass matches, so
            // other rows for the same class are never reached. When no row matches, the result is
            // null.
            return datas.Values.FirstOrDefault(target => target.requiredClass == classType);
        }


        public List<OccupationtSkillSetting> GetSkillList(TableEnum.eSkillType eSkillType)
        {
            // Copies the matching rows into a new list, which is empty, not null, when the type
            // has no rows.
            return datas.Values.Where(target =>
            {
                var bResult = target.skillType == eSkillType ? true : false;

                return bResult;
            }
            ).ToList();
        }

        public int Count
		{
			get { return datas.Count; }
		}

		private void PostParse(List<OccupationtSkillSetting> container)
		{
			foreach (var value in container)
			{
                datas.Add(value.skillCode, value);
			}
		}
    }
}
